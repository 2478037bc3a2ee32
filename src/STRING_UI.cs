/// <summary>
/// System string ids (DataTable.GetSystemString) named in the UI code. Other ids are passed as
/// literals.
/// </summary>
public static class STRING_UI
{
    /// <summary>
    /// Ids run one apart, from 400 here to 419 at ITEM_INFO_NOT_HAVE, in declaration order;
    /// changing a value changes which system string that UI text shows.
    /// </summary>
    public const int BATTLE_LOBBY           = 400;
    public const int TEXT_STORY_STAGE       = 401;
    public const int INFO_BREAK_STAGE       = 402;
    public const int COLLECTION_SLOT        = 403;
    public const int SKILL_COLL4            = 404;
    public const int LABEL_ATK              = 405;
    public const int LABEL_SKILL            = 406;
    public const int LABEL_HP               = 407;
    public const int LABEL_SPEED            = 408;
    public const int LABEL_CRT              = 409;
    /// <summary>
    /// COLLECTION_1 to COLLECTION_3 take 410 to 412, and COLLECTION_INFO1 to COLLECTION_INFO4 take
    /// 414 to 417, each one apart, with COLLECTION_CATCH between them at 413.
    /// </summary>
    public const int COLLECTION_1           = 410;
    public const int COLLECTION_2           = 411;
    public const int COLLECTION_3           = 412;
    public const int COLLECTION_CATCH       = 413;
    public const int COLLECTION_INFO1       = 414;
    public const int COLLECTION_INFO2       = 415;
    public const int COLLECTION_INFO3       = 416;
    public const int COLLECTION_INFO4       = 417;
    public const int LIST_BUY               = 418;
    public const int ITEM_INFO_NOT_HAVE     = 419;
}

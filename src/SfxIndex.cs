/// <summary>
/// 효과음 이름 (AudioManager.PlaySfx). The values are the clip names AudioManager loads.
/// Global, so uRankMode, uStoryMode and uUpgrade reach it without a using.
/// </summary>
public static class SfxIndex
{
    public const string UiOpen          = "UiOpen";
    public const string UiSelect        = "UiSelect";
    public const string UiBlockSelect   = "UiBlockSelect";
    public const string BattleMove      = "BattleMove";
}

// Imported by uOption; it holds nothing (SfxIndex is global so that the files without this using
// compile too).
namespace ResourceIndex
{
}

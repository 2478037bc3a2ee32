namespace Messaging
{
    /// <summary> GraphicSystem.PushMessege로 보내는 메시지 </summary>
    public interface IMessage
    {
        EMessageType ID { get; }
    }
}

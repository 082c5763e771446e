/// <summary>
/// A typed text message; GameCore wraps the config answer, or its error, in one.
/// </summary>
public class ProtocolMessage
{
    public MessageType Type { get; set; }
    public string Payload { get; set; }
}

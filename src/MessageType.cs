/// <summary>
/// Whether a ProtocolMessage carries a good answer or an error text.
/// </summary>
public enum MessageType
{
    OK,
    Error
}

/// <summary>
/// Coins bought: Value is their count.
/// </summary>
public class PayItem
{
    public int Value { get; set; }
}

/// <summary>
/// Holds three fixed uppercase name strings exposed as compile-time constants.
/// </summary>
public class ProductConstants
{
	public const string CasinoName = "CASINO";
	public const string GameName = "GAME";
	public const string PushName = "PUSH";

}

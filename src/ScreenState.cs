/// <summary>
/// Orientation as GameCore computes it: wider than tall is Landscape.
/// </summary>
public enum ScreenState
{
    Portrait,
    Landscape
}

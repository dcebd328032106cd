/// <summary>
/// Mirrors the award values one to four and adds None as five.
/// </summary>
public enum GameMessageType
{
	Key = 1,
	ThornyWheel = 2,
	GhostDriver = 3,
	ReplacementFuel = 4,
	None = 5
}

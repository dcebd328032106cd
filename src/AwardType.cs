/// <summary>
/// Numbered award kinds, starting at one, with no zero-valued member.
/// </summary>
public enum AwardType
{
	Key = 1,
	ThornyWheel = 2,
	GhostDriver = 3,
	ReplacementFuel = 4
}

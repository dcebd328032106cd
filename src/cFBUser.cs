using UnityEngine;

/// <summary>
/// One Facebook user of the score list: ID, name, best score and profile picture.
/// </summary>
public class cFBUser
{
	public string UserID;
	public string Name;
	public long Score;

	/// <summary>
	/// Filled later, when the picture request answers; null until then.
	/// </summary>
	public Texture2D ProfileImage;

	public cFBUser(string _UserID, string _Name)
	{
		UserID = _UserID;
		Name = _Name;
	}
}

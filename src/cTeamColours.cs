using UnityEngine;

/// <summary>
/// One team's kit colours, set in the scene: jersey, shorts, shoes and the back number.
/// </summary>
[System.Serializable]
public class cTeamColours
{
	public Color JerseyMain = Color.white;
	public Color JerseyAlt = Color.white;
	public Color Shorts = Color.white;
	public Color Shoe = Color.white;
	public Color Number = Color.black;
}

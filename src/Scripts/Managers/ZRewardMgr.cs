using UnityEngine;

/// <summary>
/// Serializable so Unity can edit and save these fields in the inspector.
/// </summary>
[System.Serializable]
public class ZRewardData {
	public REWARD_TYPES types;

	public string 	displayName;
	public Sprite icon;
	
	public Color 	baseColor;
	public Color 	highlightColor;

	//add reward value (in percent)
	//e.g: coin: 1000 gold 
	public int rewardValue;
	
	// time until first posponing
	public int timeInitial;
	// time until second posponing (additional)
	public int timeReccuring;
}

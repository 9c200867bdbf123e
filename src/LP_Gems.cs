using UnityEngine;

/// <summary>
/// The player's gems, kept in PlayerPrefs and saved at once, so they outlive a scene load started
/// straight after a change.
/// </summary>
public class LP_Gems : MonoBehaviour {

	public const string gemsKey = "LUMI_gems";

	public int GetGemValue ()
	{
		return PlayerPrefs.GetInt (gemsKey, Consts.startingCurrency);
	}

	/// <summary>
	/// Adds the value, or takes it away when negative, keeping the count within 0 and
	/// Consts.maxLillies.
	/// </summary>
	public void ModifyGemValue (int value)
	{
		PlayerPrefs.SetInt (gemsKey, Mathf.Clamp (GetGemValue () + value, 0, Consts.maxLillies));
		PlayerPrefs.Save ();
	}
}

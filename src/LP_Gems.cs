using UnityEngine;

/// <summary>
/// The player's gems, kept in PlayerPrefs and saved at once, so they outlive a scene load started
/// straight after a change, and shown on the HUD.
/// </summary>
public class LP_Gems : MonoBehaviour {

	public const string gemsKey = "LUMI_gems";

	void Start ()
	{
		ShowGems ();
	}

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
		ShowGems ();
	}

	/// <summary>
	/// Writes the gems on the HUD's currency label.
	/// </summary>
	void ShowGems ()
	{
		PlayerStats.instance.currentCurrencyLabel.text = GetGemValue ().ToString ();
	}
}

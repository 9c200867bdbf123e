using UnityEngine;

/// <summary>
/// A rewarded-ad panel: the offer (accept or decline) or the done panel (close). The campaign's
/// next level panel, hidden while it shows, comes back when it closes.
/// </summary>
public class LP_InterfataReclama : MonoBehaviour {

	public UILabel adValue;
	public GameObject raisedFrom;

	bool nextLevelPanelWasActive;

	void OnEnable ()
	{
		// The ad network shows this panel before it hides the next level panel.
		nextLevelPanelWasActive = LevelManager.instance.nextLevelCampaignPanel.activeSelf;
	}

	void OnDisable ()
	{
		if (nextLevelPanelWasActive)
		{
			LevelManager.instance.nextLevelCampaignPanel.SetActive (true);
		}
	}

	public void Accept ()
	{
		raisedFrom.GetComponent<LP_AdsMessager> ().ActivateReclama ();
	}

	public void Decline ()
	{
		raisedFrom.GetComponent<LP_AdsMessager> ().DeclineReclama ();
	}

	public void Close ()
	{
		NGUITools.SetActive (gameObject, false);
	}
}

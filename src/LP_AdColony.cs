/*
 * Connects the AdColony plugin to the LP_AdsMessager interface. InitializeAdSystem registers the
 * callbacks and configures the SDK. ShowIncentiveAd opens a confirmation panel and stores the
 * zone, ActivateReclama plays the stored zone, and the reward callback grants one gem. When a
 * video finishes or the panel is declined, the manager's adsRunning flag is cleared.
 */
using UnityEngine;

public class LP_AdColony : LP_AdsMessager {

	public GameObject AdInterface;
	public GameObject AdInterfaceDone;
	
	public string version;
	public string androidAppId;
	public string androidZone1;
	public string androidZone2;
	public string androidv4vc;

	string savedAdId;

	public LP_Gems gemsManager;

	public LP_AdsManager adsManager;

	public override void InitializeAdSystem ()
	{
		AdColony.OnVideoStarted    = OnVideoStarted;
		AdColony.OnVideoFinished   = OnVideoFinished;
		AdColony.OnV4VCResult      = OnV4VCResult;
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
		AdColony.Configure(version, androidAppId, androidZone1, androidv4vc);
	}

	void Update()
	{
	}

	void OnVideoStarted()
	{
	}

	void OnVideoFinished(bool ad_was_shown)
	{
		adsManager.ChangeAdRun(false);
			
	}

	/// <summary>
	/// The reported amount is replaced with 1, so the panel text and the gems granted are always 1.
	/// A failed result does nothing.
	/// </summary>
	void OnV4VCResult(bool success, string name, int amount)
	{
		if(success)
		{

			amount = 1;

			AdInterfaceDone.GetComponent<LP_InterfataReclama>().adValue.text = amount.ToString();
			NGUITools.SetActive(AdInterfaceDone, true);
			gemsManager.ModifyGemValue(amount);

			LevelManager.instance.nextLevelCampaignPanel.SetActive(false);
		}
		else
		{
		}
	}
	
	void OnAdAvailabilityChange(bool avail, string zone_id)
	{
		Debug.Log("Ad Availability Changed to available=" + avail + " In zone: " + zone_id);
	}

	public override bool IsIncentiveVideoAvaible ()
	{
		return AdColony.IsV4VCAvailable();
	}

	public override bool IsVideoAvaible ()
	{
		return AdColony.IsVideoAvailable();
	}

	public override void ShowSimpleVideoAd ()
	{
		
		// Does nothing when the zone has no video ready.
		if(AdColony.IsVideoAvailable(androidZone1))
		{	
			AdColony.ShowVideoAd(androidZone1);
		}
		else
		{
		}
	}

	public override void ShowIncentiveAd ()
	{
		
		if(AdColony.IsV4VCAvailable(androidv4vc))
		{
			savedAdId = androidv4vc;
			
			// Shows the SDK's reward amount for the zone, which can differ from the 1 that
			// OnV4VCResult grants.
			AdInterface.GetComponent<LP_InterfataReclama>().adValue.text = AdColony.GetV4VCAmount(androidv4vc).ToString();
			AdInterface.GetComponent<LP_InterfataReclama>().raisedFrom = gameObject;
			NGUITools.SetActive(AdInterface, true);

			LevelManager.instance.nextLevelCampaignPanel.SetActive(false);
		}
		else
		{
			DeclineReclama();
		}
	}

	/// <summary>
	/// Uses savedAdId, which only ShowIncentiveAd sets, so this must follow that call.
	/// </summary>
	public override void ActivateReclama ()
	{
		NGUITools.SetActive(AdInterface, false);
		AdColony.ShowV4VC(false, savedAdId);
	}

	public override void DeclineReclama ()
	{
			NGUITools.SetActive(AdInterface, false);
			adsManager.ChangeAdRun(false);
	}


}

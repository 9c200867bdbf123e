/*
 * Chooses which ad adapter shows an ad. Start initializes every adapter and fills two rotation
 * lists with adapter indices. The Logic methods first use each adapter once in random order by
 * drawing and removing indices, then cycle through the adapters in list order. ShowAd instead
 * picks the first adapter with content ready. adsRunning is set when ShowAd starts and is cleared
 * by the adapters through ChangeAdRun.
 */
using UnityEngine;
using System.Collections.Generic;

public class LP_AdsManager : MonoBehaviour {

	public bool adsEnabled = true;
	public bool adsRunning;
	public List<LP_AdsMessager> adMessagers;
	
	private List <int> simpleAdRotationList = new List<int>();
	private List <int> incentivisedAdRotationList = new List<int>();		
	
	private int trueRandom;
	private int simpleAdCounter;
	private int incentiveAdCounter;

	
		
	// Use this for initialization
	void Start () {
		// With ads disabled, the adapters are not initialized and both rotation lists stay empty.
		if(adsEnabled){
			foreach(LP_AdsMessager ads in adMessagers){
				ads.InitializeAdSystem();
			}
			for(int i = 0; i < adMessagers.Count;i++){
				simpleAdRotationList.Add(i);
				incentivisedAdRotationList.Add(i);
			}
			simpleAdCounter = 0;
			incentiveAdCounter = 0;	
		}	
	}
	

	
	public void ShowSimpleAdLogic(){
		
		if(simpleAdRotationList.Count > 0){
			
			int index = NGUITools.RandomRange(0,simpleAdRotationList.Count -1);
			adMessagers[simpleAdRotationList[index]].ShowSimpleVideoAd();
			simpleAdRotationList.RemoveAt(index);
		}else{
			// The counter wraps to 0 after the last adapter. For example, with two adapters the
			// calls after the random pass go 0, 1, 0, 1.
			if(simpleAdCounter > adMessagers.Count-1){
				
				simpleAdCounter = 0;
			}
			adMessagers[simpleAdCounter].ShowSimpleVideoAd();
			simpleAdCounter++;
			
		}		
	}
	
	public void ShowIncentiveAdLogic(){
		
		if(incentivisedAdRotationList.Count > 0){
			
			int index = NGUITools.RandomRange(0,incentivisedAdRotationList.Count -1);
				if(adMessagers[incentivisedAdRotationList[index]].IsIncentiveVideoAvaible())
				{
					adMessagers[incentivisedAdRotationList[index]].ShowIncentiveAd();
					incentivisedAdRotationList.RemoveAt(index);
				}
				else
				{
					// An adapter that is not ready keeps its index, so it can be drawn again on a
					// later call.
					return; 
				}
		}else
		{
			if(incentiveAdCounter > adMessagers.Count -1){
				incentiveAdCounter = 0;
			}
			
			
			if(adMessagers[incentiveAdCounter].IsIncentiveVideoAvaible())
			{
				adMessagers[incentiveAdCounter].ShowIncentiveAd();
				incentiveAdCounter++;
			}
			else
			{
				// The counter does not advance here, so the same adapter is tried again on the
				// next call.
				return;
			}
		}
		
	}
	
	public void ShowIncentiveAd()
	{
			// The int overload excludes the upper bound, so any adapter index can come up; nothing
			// is shown if that adapter is not ready.
			int adPosition =  Random.Range(0, adMessagers.Count);
			if(adMessagers[adPosition].IsIncentiveVideoAvaible())
			{
				adMessagers[adPosition].ShowIncentiveAd();
			}
	}
	
	public void ShowAd()
	{
		// Gives 0 to 9. Values 0 to 5 (60%) try a plain video and 6 to 9 (40%) try a rewarded one.
		trueRandom = Random.Range(0,10);
			if(adsEnabled)
			{
				adsRunning = true;
				if(trueRandom <= 5)
				{
					for(int ic = 0; ic < adMessagers.Count;ic++)
					{
						if(adMessagers[ic].IsVideoAvaible())
						{
							adMessagers[ic].ShowSimpleVideoAd();
							return;
						}
					}

					LevelManager.instance.NoAdsAvaible();
				}
				else
				{
					for(int ic = 0; ic < adMessagers.Count;ic++)
					{
						if(adMessagers[ic].IsIncentiveVideoAvaible())
						{
							adMessagers[ic].ShowIncentiveAd();
							return;
						}
					}

					LevelManager.instance.NoAdsAvaible();
				}				
			}
	}

    
	
	public void ChangeAdRun(bool _adRun)
	{
		adsRunning = _adRun;
	}
	
	public void ActivateAd(int index)
	{
		
			
			adMessagers[index].ShowSimpleVideoAd();
	}
	
	public void ActivateRewardAd(int index){
		adMessagers[index].ShowIncentiveAd();
	}
	
	
}

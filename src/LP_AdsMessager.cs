/*
 * Base class for ad adapters: every method does nothing and both availability checks return false
 * unless a subclass overrides them.
 */
using UnityEngine;

public class LP_AdsMessager : MonoBehaviour {

	public virtual void InitializeAdSystem ()
	{
		
	}

	public virtual void ShowSimpleVideoAd()
	{

	}
	
	public virtual void ShowIncentiveAd()
	{

	}
	
	public virtual void ActivateReclama()
	{
	}
	
	public virtual void DeclineReclama()
	{
	}

	public virtual bool IsIncentiveVideoAvaible ()
	{
		return false;
	}
	public virtual bool IsVideoAvaible ()
	{
		return false;
	}

	
}

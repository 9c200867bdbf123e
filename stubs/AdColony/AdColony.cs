// Stand-in for the AdColony ad service: no network; configured zones always have a video, shown instantly.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool ad_was_shown);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);
	public delegate void AdAvailabilityChangeDelegate(bool available, string zone_id);

	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;
	public static V4VCResultDelegate OnV4VCResult;
	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	/// <summary>
	/// The reward every configured zone reports; there is no server to ask.
	/// </summary>
	public const int DefaultV4VCAmount = 5;

	static List<string> zones = new List<string>();

	/// <summary>
	/// Every non-empty zone id becomes a zone with a video.
	/// </summary>
	public static void Configure(string version, string app_id, params string[] zone_ids)
	{
		zones = new List<string>();
		foreach (string zone in zone_ids)
		{
			if (!string.IsNullOrEmpty(zone))
			{
				zones.Add(zone);
				OnAdAvailabilityChange?.Invoke(true, zone);
			}
		}
	}

	public static bool IsVideoAvailable()
	{
		return zones.Count > 0;
	}

	public static bool IsVideoAvailable(string zone_id)
	{
		return zones.Contains(zone_id);
	}

	public static bool IsV4VCAvailable()
	{
		return IsVideoAvailable();
	}

	public static bool IsV4VCAvailable(string zone_id)
	{
		return IsVideoAvailable(zone_id);
	}

	public static bool ShowVideoAd(string zone_id)
	{
		if (!IsVideoAvailable(zone_id))
		{
			return false;
		}
		Debug.Log("AdColony: video in zone " + zone_id);
		OnVideoStarted?.Invoke();
		OnVideoFinished?.Invoke(true);
		return true;
	}

	public static int GetV4VCAmount(string zone_id)
	{
		return IsVideoAvailable(zone_id) ? DefaultV4VCAmount : 0;
	}

	public static bool ShowV4VC(bool popup_result, string zone_id)
	{
		if (!ShowVideoAd(zone_id))
		{
			return false;
		}
		OnV4VCResult?.Invoke(true, zone_id, GetV4VCAmount(zone_id));
		return true;
	}
}

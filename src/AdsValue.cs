/*
 * Maps each ad kind named in AdsKey to an ad unit id string, with one dictionary for Android and
 * one for iOS. Callers look up an AdsKey field in the map for the running platform.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdsKey {
	public static string Banner = "Banner";
	public static string Insert = "Insert";
	public static string Video = "Video";
}

public class AdsValue {
	public static Dictionary<string,string> AndroidMap = new Dictionary<string, string>{
		{AdsKey.Banner,      "YOUR_ANDROID_BANNER_AD_UNIT_ID"},
		{AdsKey.Insert,      "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID"},
		{AdsKey.Video ,      "YOUR_ANDROID_VIDEO_AD_UNIT_ID"},
	};

	public static Dictionary<string,string> IosMap = new Dictionary<string, string>{
		{AdsKey.Banner,      "YOUR_IOS_BANNER_AD_UNIT_ID"},
		{AdsKey.Insert,      "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID"},
		{AdsKey.Video ,      "YOUR_IOS_VIDEO_AD_UNIT_ID"},
	};
}

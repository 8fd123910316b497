/*
 * Looks up an ad setting by key in the iOS or Android map, picked by device type.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsUtil
{
    public static string GetValue(string key)
    {
        string value = string.Empty;
        (DeviceType.IOS.Equals(CommUtil.GetDeviceType()) ? AdsValue.IosMap : AdsValue.AndroidMap).TryGetValue(key, out value);

        return value;
    }
}

/*
 * Forwards banner, normal and reward ad calls to VELMENEX.ADS.Api and logs a warning for each show
 * or remove. Its Param subclass swaps in the local CallbackInfo, so callbacks keyed by DevKit
 * event values are stored under VELMENEX event keys. The class also reads ad tags from the Android
 * side and a free-ad flag from PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Thin wrapper over VELMENEX.ADS.Api; the parameterless overloads pass default Params.
/// </summary>
public static class TJAds
{
    public static void ShowBanner()
    {
        // BOTTOM | CENTER is 80 | 17, which is 81, the same value as 游戏下刷新.
        ShowBanner(new Param { place = Place.BOTTOM | Place.CENTER });
    }
    public static void ShowBanner(Param param)
    {
        Debug.LogWarning("TJAds.ShowBanner");
        VELMENEX.ADS.Api.ShowBanner(param);
    }
    public static void RemoveBanner()
    {
        RemoveBanner(new Param());
    }
    public static void RemoveBanner(Param param)
    {
        Debug.LogWarning("TJAds.RemoveBanner");
        VELMENEX.ADS.Api.RemoveBanner(param);
    }
    public static bool NormalReady()
    {
        return NormalReady(new Param());
    }
    public static bool NormalReady(Param param)
    {
        return VELMENEX.ADS.Api.NormalReady(param);
    }
    public static void ShowNormal()
    {
        ShowNormal(new Param());
    }
    public static void ShowNormal(Param param)
    {
        Debug.LogWarning("TJAds.ShowNormal");
        VELMENEX.ADS.Api.ShowNormal(param);
    }
    public static bool RewardReady()
    {
        return RewardReady(new Param());
    }
    public static bool RewardReady(Param param)
    {
        return VELMENEX.ADS.Api.RewardReady(param);
    }
    public static void ShowReward()
    {
        ShowReward(new Param());
    }
    public static void ShowReward(Param param)
    {
        Debug.LogWarning("TJAds.ShowReward");
        VELMENEX.ADS.Api.ShowReward(param);
    }
    public class Param : VELMENEX.ADS.Param
    {
        /// <summary>
        /// Created on first read when the base holds no instance of this subclass, then reused, so
        /// cbi.Set calls on one Param accumulate.
        /// </summary>
        public new CallbackInfo cbi { get { if (!(base.cbi is CallbackInfo)) base.cbi = new CallbackInfo(); return base.cbi as CallbackInfo; } }
        /// <summary>
        /// Setter only; the cast carries the integer across unchanged to the SDK's Place type.
        /// </summary>
        public new Place place { set { base.place = (VELMENEX.ADS.Place)value; } }
    }
    public static List<Tag> tags
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        // Each read calls into Java again and parses the JSON tag list; other
                        // platforms get an empty list.
                        string json = new AndroidJavaClass("tj.ADS.ExApi").CallStatic<string>("ADTags");
                        Debug.Log("ADTags = " + json);
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<List<Tag>>(json);
                    }
                default:
                    return new List<Tag>();
            }
        }
    }
    public enum Place
    {
        LEFT = 3,
        RIGHT = 5,
        CENTER = 17,
        TOP = 48,
        BOTTOM = 80,
        游戏上刷新 = TOP | CENTER,
        游戏下刷新 = BOTTOM | CENTER,
    }
    public enum Tag
    {
        none,
        channel,
        gdt,
        ttad,
    }
    public static bool freeAd
    {
        // Stored as text and true until first set; the setter writes bool.ToString output, which
        // bool.Parse reads back.
        get { return bool.Parse(PlayerPrefs.GetString("TJAds.freeAd", bool.TrueString)); }
        set { PlayerPrefs.SetString("TJAds.freeAd", value.ToString()); }
    }
}

/*
 * Static ad entry points: two banner placements, an interstitial limited by a cooldown, and two
 * rewarded-video variants that report the outcome through an optional callback. The cooldown is a
 * static timestamp compared against ClodeMessageInit.GetXiaoMiShowNormalCDTime, so
 * ClodeMessageInit must have woken first. On the "vivo" channel, the rewarded calls pause the game
 * with Time.timeScale 0, and each of their three callbacks sets it back to 1.
 */
using System;
using VELMENEX;
using UnityEngine;

public class TJADHelp : MonoBehaviour
{
    /// <summary>
    /// Starts far in the past, so the first interstitial request always passes the cooldown.
    /// </summary>
    static DateTime LastShowInserTime = new DateTime(2010, 1, 1); 

    #region 横幅

    /// <summary>
    /// 刷新广播
    /// </summary>
    public static void ShowUpBanner()
    {
        TJAds.ShowBanner(new TJAds.Param { place = TJAds.Place.游戏上刷新});
    }

    public static void RemoveBanner()
    {
        TJAds.RemoveBanner();
    }
    /// <summary>
    /// 游戏径向刷新
    /// </summary>
    public static void ShowDownBanner()
    {
        TJAds.ShowBanner(new TJAds.Param { place = TJAds.Place.游戏下刷新 });
    }
    #endregion

    #region 插屏

    public static void ShowNormal()
    {
        TimeSpan result=DateTime.Now - LastShowInserTime;
        Debug.Log("和上一次时间差" + result.TotalSeconds);
        // Example: with the default 60, a call 45 seconds after the last shown ad returns early
        // and leaves the timestamp unchanged, so refused calls never extend the wait.
        if (result.TotalSeconds < ClodeMessageInit.GetXiaoMiShowNormalCDTime())
        {
            Debug.Log("CD:" + ClodeMessageInit.GetXiaoMiShowNormalCDTime());
            Debug.Log("CD时间小于目标时间:" + result.TotalSeconds);
             return;
        }
        else
        {
            Debug.Log("CD时间:" + result.TotalSeconds);
        }
        // The timestamp is set before the ad is requested, so the cooldown starts even if no ad is
        // shown.
        LastShowInserTime = DateTime.Now;
        TJAds.ShowNormal(new TJAds.Param());
    }
    #endregion

    #region 视频

    /// <summary>
    /// 没有展示插屏的广告
    /// </summary>
    /// <param name="act"></param>
    public static void ShowIncentWithoutShowNormal(Action<bool> act = null)
    {
        if (TJApp.channel.Equals("vivo"))
        {
            Time.timeScale = 0;
        }
        // extraAd is always false here, whereas ShowIncent may take it from its argument.
        TJAds.Param param = new TJAds.Param { extraAd = false};
        param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
        {
            VELMENEX.DevKit.Debuger.Log("解锁皮肤 发放奖励 --->");
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                act(true);
            }
        });
        param.cbi.Add(VELMENEX.DevKit.EventType.没有广告, () =>
        {
            VELMENEX.DevKit.Debuger.Log("解锁皮肤 没有广告 --->");
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            // The toast appears only when a callback was passed.
            if (act != null)
            {
                act(false);
                TJApp.ShowToast("暂无广告，请稍后再试");
            }
        });
        param.cbi.Add(VELMENEX.DevKit.EventType.关闭, () => {
            VELMENEX.DevKit.Debuger.Log("解锁皮肤 关闭 --->");
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
        });
        TJAds.ShowReward(param);
    }

    /// <summary>
    ///  视频结束之后是否展示插屏
    /// </summary>
    public static void ShowIncent(Action<bool> act = null, bool canShowInsertAfterIncent = true)
    {
        if (TJApp.channel.Equals("vivo"))
        {
            Time.timeScale = 0;
        }
        TJAds.Param param = new TJAds.Param();
        // On "oppo" the argument is ignored and extraAd is forced false.
        if (TJApp.channel.Equals("oppo"))
        {
            Debug.Log("no follow");
            param.extraAd = false;
        }
        else
        {
            Debug.Log("canShowInsertAfterIncent:" + canShowInsertAfterIncent);
            param.extraAd = canShowInsertAfterIncent;
        }
        
        param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
        {
            VELMENEX.DevKit.Debuger.Log("解锁皮肤 发放奖励 --->");
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                act(true);
            }
        });
        param.cbi.Add(VELMENEX.DevKit.EventType.没有广告, () =>
        {
            VELMENEX.DevKit.Debuger.Log("解锁皮肤 没有广告 --->");
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                act(false);
                TJApp.ShowToast("暂无广告，请稍后再试");
            }
        });
        // Closing restores time on vivo but does not call act, so the caller hears only of a
        // reward or of no ad.
        param.cbi.Add(VELMENEX.DevKit.EventType.关闭, () => {
            VELMENEX.DevKit.Debuger.Log("解锁皮肤 关闭 --->");
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
        });
        TJAds.ShowReward(param);
    }
    #endregion


}

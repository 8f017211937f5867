// Stand-in for the VELMENEX SDK (ads, analytics, online config, billing, app): no phone side or servers are here, so each call is logged and answered as the phone side would answer.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace VELMENEX
{
    public enum EventType { Click, Close, Expose, NoAds, Reward, NoReward, Success, Failure, Error, Cancel, Complete, Statistic }

    static class PhoneSide
    {
        /// <summary>
        /// Answers through the CallbackManager object, one frame later, as the phone side sends its
        /// messages.
        /// </summary>
        internal static void Answer(CallbackInfo cbi, params EventType[] events)
        {
            string key = CallbackManager.Set(cbi);
            GameObject manager = GameObject.Find("CallbackManager");
            manager.GetComponent<CallbackManager>().StartCoroutine(Send(manager, key, events));
        }

        static System.Collections.IEnumerator Send(GameObject manager, string key, EventType[] events)
        {
            yield return null;
            foreach (EventType e in events) manager.SendMessage("ExternCallback", key + "|" + e + "|");
        }
    }
}

namespace VELMENEX.DevKit
{
    public enum EventType { 点击, 关闭, 曝光, 没有广告, 发放奖励, 不发奖励, 成功, 失败, 错误, 取消, 结束, 统计 }

    public static class Debuger
    {
        public static void Log(object message) { Debug.Log(message); }
    }

    public class KBI<T> : MonoBehaviour where T : KBI<T>
    {
        public virtual void OnInit() { }
        public void DoInit() { OnInit(); }
    }
}

namespace VELMENEX.ADS
{
    public enum Place { LEFT = 3, RIGHT = 5, CENTER = 17, TOP = 48, BOTTOM = 80 }

    public class Param
    {
        public CallbackInfo cbi = new CallbackInfo();
        public Place place;
        public bool extraAd = true;
    }

    public static class Api
    {
        /// <summary>
        /// What a rewarded video answers: Reward, or NoAds (VELMENEX_REWARD).
        /// </summary>
        public static EventType RewardAnswer = Environment.GetEnvironmentVariable("VELMENEX_REWARD") == "NoAds" ? EventType.NoAds : EventType.Reward;
        public static bool BannerShown;
        public static Place BannerPlace;
        /// <summary>
        /// The ads shown, oldest first.
        /// </summary>
        public static readonly List<string> Shown = new List<string>();

        public static void ShowBanner(Param param)
        {
            BannerShown = true;
            BannerPlace = param.place;
            Shown.Add("banner");
            Debug.Log("ADS banner at " + param.place);
        }

        public static void RemoveBanner(Param param)
        {
            BannerShown = false;
            Debug.Log("ADS banner removed");
        }

        public static bool NormalReady(Param param) { return true; }
        public static bool RewardReady(Param param) { return true; }

        public static void ShowNormal(Param param)
        {
            Shown.Add("interstitial");
            Debug.Log("ADS interstitial");
        }

        public static void ShowReward(Param param)
        {
            Shown.Add(param.extraAd ? "rewarded video+interstitial" : "rewarded video");
            Debug.Log("ADS rewarded video, extra ad " + param.extraAd);
            if (RewardAnswer == EventType.Reward) PhoneSide.Answer(param.cbi, EventType.Reward, EventType.Close);
            else PhoneSide.Answer(param.cbi, RewardAnswer);
        }
    }
}

namespace VELMENEX.GSA
{
    public class Param
    {
        public string id;
        public Dictionary<string, string> dic = new Dictionary<string, string>();
    }

    public static class Api
    {
        /// <summary>
        /// The events sent, oldest first, as "Method id".
        /// </summary>
        public static readonly List<string> Sent = new List<string>();

        static void Log(string method, Param param)
        {
            Sent.Add(method + " " + param.id);
            Debug.Log("GSA." + method + " " + param.id + " " + string.Join(",", param.dic ?? new Dictionary<string, string>()));
        }

        public static void Event(Param param) { Log("Event", param); }
        public static void EventBegin(Param param) { Log("EventBegin", param); }
        public static void EventEnd(Param param) { Log("EventEnd", param); }
        public static void PageBegin(Param param) { Log("PageBegin", param); }
        public static void PageEnd(Param param) { Log("PageEnd", param); }
        public static void LevelStart(Param param) { Log("LevelStart", param); }
        public static void LevelFinish(Param param) { Log("LevelFinish", param); }
        public static void LevelFail(Param param) { Log("LevelFail", param); }
        public static void Pay(Param param) { Log("Pay", param); }
        public static void Buy(Param param) { Log("Buy", param); }
        public static void Use(Param param) { Log("Use", param); }
        public static void Bonus(Param param) { Log("Bonus", param); }
    }
}

namespace VELMENEX.CFG
{
    public static class Api
    {
        /// <summary>
        /// The file holding the online parameters, a JSON array of {"key","value"} items
        /// (VELMENEX_CFG_FILE); none means no parameters.
        /// </summary>
        public static string ParamFile = Environment.GetEnvironmentVariable("VELMENEX_CFG_FILE");
        public static bool synced { get; private set; }
        public static bool shield { get; private set; }

        public static void WaitSync(Action action)
        {
            TJCfg.onlineParam = !string.IsNullOrEmpty(ParamFile) && File.Exists(ParamFile) ? File.ReadAllText(ParamFile) : null;
            shield = TJCfg.GetOnlineParam<Shield>().shield;
            synced = true;
            action?.Invoke();
        }

        class Shield
        {
            public bool shield;
        }
    }
}

namespace VELMENEX.APP
{
    public static class Api
    {
        /// <summary>
        /// The store channel (VELMENEX_CHANNEL), empty by default.
        /// </summary>
        public static string channel = Environment.GetEnvironmentVariable("VELMENEX_CHANNEL") ?? "";

        public static void Quit() { Application.Quit(); }
    }
}

namespace VELMENEX.IAP
{
    public class Product
    {
        public string id;
        public float price;
    }

    public class Param
    {
        public CallbackInfo cbi = new CallbackInfo();
        public Product product = new Product();
    }

    /// <summary>
    /// No store is here: every request answers unpaid.
    /// </summary>
    public static class Api
    {
        static void Unpaid(string method, Param param)
        {
            Debug.Log("IAP." + method + " " + param.product.id + " at " + param.product.price + ": unpaid");
            PhoneSide.Answer(param.cbi, EventType.Failure);
        }

        public static void Purchase(Param param) { Unpaid("Purchase", param); }
        public static void QueryAll(Param param) { Unpaid("QueryAll", param); }
        public static void Consume(Param param) { Unpaid("Consume", param); }
    }
}

namespace VELMENEX.SDK.redsystem
{
    using UnityEngine.UI;

    public class ChannelPromoData
    {
        public string id;
        public string promoPackageName;
        public string promoValue;

        public static void Install() { Debug.Log("redsystem installed"); }

        public static void Event(string name) { GSA.Api.Event(new GSA.Param { id = name }); }

        /// <summary>
        /// The entries under the online parameter "ChannelPromo".
        /// </summary>
        public static List<ChannelPromoData> GetList()
        {
            return TJCfg.GetOnlineParam<Holder>().ChannelPromo ?? new List<ChannelPromoData>();
        }

        class Holder
        {
            public List<ChannelPromoData> ChannelPromo;
        }
    }

    public class ChannelPromoItem : MonoBehaviour
    {
        public Text label;
        public Action<ChannelPromoItem> onClick;
        public ChannelPromoData data;
        string eventTag;

        public void SetTag(string tag) { eventTag = tag; }

        public void Show(ChannelPromoData data)
        {
            this.data = data;
            label.text = data.promoPackageName;
            ChannelPromoData.Event(eventTag + "-Show");
        }

        public void OnClick()
        {
            Debug.Log("open " + data.promoPackageName);
            ChannelPromoData.Event(eventTag + "-Click");
            onClick?.Invoke(this);
        }
    }
}

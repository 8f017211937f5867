/*
 * Keeps one set of ad and feature settings as strings, seeds it with built-in defaults in Awake,
 * and may then overwrite it from an online parameter. When the device has a network, the
 * TJCfg.WaitForData callback starts a coroutine that waits 0.2 real seconds, reads insertADParam
 * and deserializes that string as JSON, whose waterpark entries are copied into waterParkMessage.
 * Each getter parses its field with int.TryParse on every call and returns a fixed fallback when
 * the text doesn't parse. A setting missing from the JSON therefore ends up at that fallback, not
 * at the Awake default. Every getter reads through the static Instance, so Awake must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine.Networking;

/// <summary>
/// Settings record and also the shape of each waterpark element in the online JSON; every value
/// stays a string and is parsed only by the ClodeMessageInit getters.
/// </summary>
public class ClodeController
{
    public string clodeOnOrOff;
    public string IsShowInsertAdAfterIncent;
    public string FinishGameShowInsertAdFrequency;
    public string GoldUnlockSkinShowInsertAd;
    public string CanUnlockLevelCount;
    public string ShowNormalAfterClickRandNameCount;
    public string ShowNormalAfterClickTrySkinChange;
    public string ShowNormalAfterShowSkinPanel;
    public string XiaoMiShowNormalCDTime;

}
/// <summary>
/// Shape of the online parameter object; insertADParam carries a further JSON document as a string,
/// which ParseCombineGameConfig parses.
/// </summary>
class OnlineString
{
    public string insertADParam;
}
/// <summary>
/// Shape of that nested JSON; only its waterpark array is copied into the live settings.
/// </summary>
class OwnOnlineParam
{
    public string gameState;
    /// <summary>
    /// 水上乐园
    /// </summary>
    public ClodeController[] waterpark;
}
public class ClodeMessageInit : MonoBehaviour
{
    /// <summary>
    /// Set true when the online parameter is empty or when the call to TJCfg.WaitForData throws; a
    /// successful parse leaves it false.
    /// </summary>
    public bool UsesLocalConfig;
    public static ClodeMessageInit Instance;
    /// <summary>
    /// The live settings every getter reads; they are replaced field by field when online data
    /// arrives.
    /// </summary>
    public ClodeController waterParkMessage;
    private void Awake()
    {
        Instance = this;

        waterParkMessage = new ClodeController();
        Debug.Log("ClodeMessageInit Instance:" + Instance);
        Debug.Log("ClodeMessageInit waterParkMessage:" + waterParkMessage);

        // Built-in defaults, in place before any fetch, so the getters have values even if online
        // data never arrives.
        waterParkMessage.clodeOnOrOff = "0";
        waterParkMessage.IsShowInsertAdAfterIncent = "1";
        waterParkMessage.FinishGameShowInsertAdFrequency = "2";
        waterParkMessage.GoldUnlockSkinShowInsertAd = "0";
        waterParkMessage.CanUnlockLevelCount = "3";
        waterParkMessage.ShowNormalAfterClickRandNameCount = "2";
        waterParkMessage.ShowNormalAfterClickTrySkinChange = "1";
        waterParkMessage.ShowNormalAfterShowSkinPanel = "1";
        waterParkMessage.XiaoMiShowNormalCDTime = "60";
        ShowMenuItem();
    }
    public int GetShowNormalAfterClickRandNameCount()
    {
        if (int.TryParse(Instance.waterParkMessage.ShowNormalAfterClickRandNameCount, out int result))
        {
            Debug.Log("ShowNormalAfterClickRandNameCount:" + result);
            return result;
        }
        else
            return 2;
    }

    public int GetShowNormalAfterClickTrySkinChange()
    {
        if (int.TryParse(Instance.waterParkMessage.ShowNormalAfterClickTrySkinChange, out int result))
        {
            Debug.Log("ShowNormalAfterClickRandNameCount:" + result);
            return result;
        }
        else
            return 1;
    }

    public int GetShowNormalAfterShowSkinPanel()
    {
        if (int.TryParse(Instance.waterParkMessage.ShowNormalAfterShowSkinPanel, out int result))
        {
            Debug.Log("ShowNormalAfterClickRandNameCount:" + result);
            return result;
        }
        else
            return 1;
    }
    
    /// <summary>
    /// Static, unlike the other getters, because TJADHelp.ShowNormal calls it without an instance;
    /// it still needs Instance to have been set by Awake.
    /// </summary>
    public static int GetXiaoMiShowNormalCDTime()
    {
        if (int.TryParse(Instance.waterParkMessage.XiaoMiShowNormalCDTime, out int result))
        {
            Debug.Log("XiaoMiShowNormalCDTime:" + result);
            return result;
        }
        else
            return 60;
    }

    /// <summary>
    /// Only an exact 1 gives true; 0, 2 or any other number gives false, while text that doesn't
    /// parse gives true.
    /// </summary>
    public bool GetIsShowInsertAdAfterIncent()
    {
        if (int.TryParse(Instance.waterParkMessage.IsShowInsertAdAfterIncent, out int result))
        {
            Debug.Log("IsShowInsertAfterIncent:" + result);
            return result == 1;
        }
        else
            return true;
    }
    /// <summary>
    /// The fallback 1 differs from the Awake default "2", so an unparsable online value changes the
    /// frequency instead of keeping the seed.
    /// </summary>
    public int GetFinishGameShowInsertAdFrequency()
    {
        if (int.TryParse(Instance.waterParkMessage.FinishGameShowInsertAdFrequency, out int result))
        {
            Debug.Log("FinishGameShowInsertFrequency:" + result);
            return result;
        }
        else
            return 1;
    }

    /// <summary>
    /// True only for 1; anything else, including text that doesn't parse, gives false.
    /// </summary>
    public bool GetGoldUnlockSkinShowInsertAd()
    {
        if (int.TryParse(Instance.waterParkMessage.GoldUnlockSkinShowInsertAd, out int result))
        {
            Debug.Log("GetGoldUnlockSkinShowInsert:" + result);
            return result == 1;
        }
        else
            return false;
    }

    private void ShowMenuItem()
    {
        Debug.Log("开始解析");
        // With no network nothing is fetched and UsesLocalConfig stays false.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            try
            {
                // The try covers only the call that registers the callback; the coroutine and its
                // JSON parse run later, outside it.
                TJCfg.WaitForData(() =>
                {
                    StartCoroutine(DelayGetAndParseCloudeDate());
                });
            }
            catch (Exception)
            {
                Debug.LogError("解析数据失败");
                UsesLocalConfig = true;
            }
        }
    }
    private IEnumerator DelayGetAndParseCloudeDate()
    {
        // Realtime wait, so it is unaffected by Time.timeScale.
        yield return new WaitForSecondsRealtime(0.2f);
        OnlineString onlineString = TJCfg.GetOnlineParam<OnlineString>();
        Debug.Log("WaitfortData" + onlineString);
        string insertADParam = onlineString.insertADParam;
        Debug.Log("参数：" + insertADParam);
        // An empty or missing parameter keeps the Awake defaults and marks the local configuration
        // as in use.
        if (string.IsNullOrEmpty(insertADParam))
        {
            Debug.LogError("使用本地");
            UsesLocalConfig = true;
        }
        else
            ParseCombineGameConfig(insertADParam, false);
    }

    private void ParseCombineGameConfig(string parseString, bool UseLocalConfig = false)
    {
        // Each waterpark entry overwrites all nine fields in turn, so with several entries the
        // last one wins and with an empty array the defaults stay; a field absent from an entry is
        // copied as null.
        foreach (var item in JsonConvert.DeserializeObject<OwnOnlineParam>(parseString).waterpark)
        {
            waterParkMessage.clodeOnOrOff = item.clodeOnOrOff;
            Debug.Log("Message.clodeOnOrOff:" + waterParkMessage.clodeOnOrOff);

            waterParkMessage.IsShowInsertAdAfterIncent = item.IsShowInsertAdAfterIncent;
            Debug.Log("Message.IsShowInsertAdAfterIncent:" + waterParkMessage.IsShowInsertAdAfterIncent);

            waterParkMessage.FinishGameShowInsertAdFrequency = item.FinishGameShowInsertAdFrequency;
            Debug.Log("Message.FinishGameShowInsertAdFrequency:" + waterParkMessage.FinishGameShowInsertAdFrequency);

            waterParkMessage.GoldUnlockSkinShowInsertAd = item.GoldUnlockSkinShowInsertAd;
            Debug.Log("Message.GoldUnlockSkinShowInsertAd:" + waterParkMessage.GoldUnlockSkinShowInsertAd);

            waterParkMessage.CanUnlockLevelCount = item.CanUnlockLevelCount;
            Debug.Log("Message.CanUnlockLevelCount:" + waterParkMessage.CanUnlockLevelCount);

            waterParkMessage.ShowNormalAfterClickRandNameCount = item.ShowNormalAfterClickRandNameCount;
            Debug.Log("Message.ShowNormalAfterClickRandNameCount:" + waterParkMessage.ShowNormalAfterClickRandNameCount);

            waterParkMessage.ShowNormalAfterClickTrySkinChange = item.ShowNormalAfterClickTrySkinChange;
            Debug.Log("Message.ShowNormalAfterClickRandNameCount:" + waterParkMessage.ShowNormalAfterClickTrySkinChange);

            waterParkMessage.ShowNormalAfterShowSkinPanel = item.ShowNormalAfterShowSkinPanel;
            Debug.Log("Message.ShowNormalAfterShowSkinPanel:" + waterParkMessage.ShowNormalAfterShowSkinPanel);

            waterParkMessage.XiaoMiShowNormalCDTime = item.XiaoMiShowNormalCDTime;
            Debug.Log("Message.XiaoMiShowNormalCDTime:" + waterParkMessage.XiaoMiShowNormalCDTime);
        }
    }
}

/*
 * Holds online configuration. The sync and ad-shield flags come from VELMENEX.CFG.Api, module
 * switches live in a local map, and a JSON parameter string is turned into a typed settings
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 在线配置
/// </summary>

public static class TJCfg
{
    /// <summary>
    /// 在线参数
    /// </summary>
    public static string onlineParam;
    public static bool config { get { return VELMENEX.CFG.Api.synced; } }
    public static bool adOpen { get { return !VELMENEX.CFG.Api.shield; } }
    public static float testPrice = 0;
    public static bool GetModuleState(ModuleType type)
    {
        return GetModuleState(type.ToString());
    }
    static Dictionary<string, string> moduleStates = new Dictionary<string, string>();
    public static bool GetModuleState(string type)
    {
        // A module is on unless it has been set to exactly "off"; unknown modules and values such
        // as "OFF" count as on.
        return !moduleStates.ContainsKey(type) || moduleStates[type] != "off";
    }
    public static void SetModuleState(string type, string state)
    {
        moduleStates[type] = state;
    }
    public static T GetOnlineParam<T>() where T : new()
    {
        if (!string.IsNullOrEmpty(onlineParam))
        {
            try
            {
                Dictionary<object, object> dic = new Dictionary<object, object>();
                // Flattens an array of key/value objects into one object, so
                // [{"key":"a","value":1}] becomes {"a":1} before binding to T. A repeated key
                // keeps its last value, and any failure is logged and falls through to new T().
                foreach (var item in Newtonsoft.Json.JsonConvert.DeserializeObject<IList<IDictionary>>(onlineParam))
                {
                    dic[item["key"]] = item["value"];
                }
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Newtonsoft.Json.JsonConvert.SerializeObject(dic));
            }
            catch (Exception exc)
            {
                UnityEngine.Debug.LogException(exc);
            }
        }
        return new T();
    }
    public enum ModuleType
    {
        hutui,
        wugan,
        lockscreen,
        gdt,
        yixin,
        taokouling,
    }
    public static void WaitForData(Action action)
    {
        VELMENEX.CFG.Api.WaitSync(action);
    }
}

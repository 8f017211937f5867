/*
 * Static wrappers that turn an event or level name into a TJGsa.Param with that id and pass it to
 * the matching TJGsa call. The three event methods can attach a string dictionary, while the level
 * methods take none and log a warning first.
 */
using System.Collections.Generic;
using UnityEngine;
using VELMENEX;

public class TGAnalyzeEventHelp : MonoBehaviour
{
    /// <summary>
    /// 事件
    /// </summary>
    public static void AnalyzeEvent(string name, Dictionary<string, string> dict = null)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        // A null dictionary leaves dic at whatever Param sets by default.
        if (dict != null)
        {
            param.dic = dict;
        }
        TJGsa.Event(param);
    }
    /// <summary>
    /// 事件
    /// </summary>
    public static void AnalyzeEventBegin(string name, Dictionary<string, string> dict = null)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        if (dict != null)
        {
            param.dic = dict;
        }
        // EventBegin and EventEnd are separate calls; nothing here pairs them, so callers must use
        // the same name for both.
        TJGsa.EventBegin(param);
    }
    /// <summary>
    /// 事件
    /// </summary>
    public static void AnalyzeEventEnd(string name, Dictionary<string, string> dict = null)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        if (dict != null)
        {
            param.dic = dict;
        }
        TJGsa.EventEnd(param);
    }

    /// <summary>
    /// 关卡
    /// </summary>
    public static void AnalyzeLevelStart(string name)
    {

        Debug.LogWarning("AnalyzeLevelStart------------->" + name);
        TJGsa.LevelStart(new TJGsa.Param() { id=name});
    }
    /// <summary>
    /// 关卡
    /// </summary>
    public static void AnalyzeLevelFinish(string name)
    {
        Debug.LogWarning("AnalyzeLevelFinish------------->" + name);
        TJGsa.LevelFinish(new TJGsa.Param() { id = name });
    }
    /// <summary>
    /// 关卡
    /// </summary>
    public static void AnalyzeLevelFail(string name)
    {
        Debug.LogWarning("AnalyzeLevelFail------------->" + name);
        TJGsa.LevelFail(new TJGsa.Param() { id = name });
    }

}

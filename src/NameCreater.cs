/*
 * Loads candidate names, one per line, and blocked words, comma separated, from two text assets
 * into static lists in Awake, which must run before the static methods are used. The player's name
 * lives in PlayerPrefs under "PlayerName". GetName returns names drawn from the list without
 * repeats, followed by generated "player" names with distinct five-digit numbers.
 * CheckInSensitiveList tests a name for any blocked word as a substring.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Security.Cryptography;
using UnityEngine.UI;

public class NameCreater : MonoBehaviour
{
    public TextAsset nameText;
    public TextAsset sensitiveText;

    public static List<string> nameList;
    public static List<string> sensitiveList;


    void Awake()
    {
        nameList = new List<string>();
        sensitiveList = new List<string>();
        // Splitting on both characters leaves an empty entry inside each "\r\n" pair, and the
        // check below drops it.
        string[] names = nameText.text.Split('\n', '\r');
        for (int i = 0; i < names.Length; i++)
        {
            if (!string.IsNullOrEmpty(names[i]))
            {
                nameList.Add(names[i]);
            }
        }
        // Entries are kept untrimmed, so spaces or line breaks next to a comma stay part of the
        // word.
        string[] sensitiveWords = sensitiveText.text.Split(',');
        for (int i = 0; i < sensitiveWords.Length; i++)
        {
            if (!string.IsNullOrEmpty(sensitiveWords[i]))
            {
                sensitiveList.Add(sensitiveWords[i]);
            }
        }
    }

    /// <summary>
    /// 获取玩家名字
    /// </summary>
    public static string GetPlayerName()
    {
        string playerName = PlayerPrefs.GetString("PlayerName");

        if (string.IsNullOrEmpty(playerName))
        {
            playerName = "高手请改名";

            // The default is written back, so later reads return it too.
            PlayerPrefs.SetString("PlayerName", playerName);

        }
        return playerName;
    }
    public static void SetPlayerName(string name)
    {
        PlayerPrefs.SetString("PlayerName", name);
    }

    /// <summary>
    /// 创建AI名字
    /// </summary>
    /// <param name="count">AI数量和预留位置</param>
    /// <param name="randompercent">AI所占百分比</param>
    public static List<string> GetName(int count, int randompercent)
    {
        // Removes the first matching entry from the shared static list for good, so the current
        // name is never drawn.
        nameList.Remove(GetPlayerName());
        List<string> names = new List<string>();
        // Despite its name, randompercent is a count: count 5 and randompercent 2 give 3 list
        // names and 2 generated ones. nCount must not exceed the list size, or indexing the
        // emptied IndexList throws.
        int nCount = count - randompercent;
        List<int> IndexList = new List<int>();
        for (int i = 0; i < nameList.Count; i++)
        {
            IndexList.Add(i);
        }
        for (int i = 0; i < nCount; i++)
        {
            int index = UnityEngine.Random.Range(0, IndexList.Count);
            int nameIndex = IndexList[index];
            names.Add(nameList[nameIndex]);
            IndexList.RemoveAt(index);
        }
        List<int> usedNumberlist = new List<int>();
        int playerNumber = 0;
        // A name like "player12345" yields 12345 to avoid; any other name leaves 0, which lies
        // outside the generated range.
        int.TryParse(GetPlayerName().Replace("player",""),out playerNumber);
        for (int i = 0; i < count - nCount; i++)
        {
            // Integer Range excludes 99999, giving 10000 to 99998.
            int number = UnityEngine.Random.Range(10000, 99999);
            while (usedNumberlist.Contains(number) || playerNumber == number)
            {
                number = UnityEngine.Random.Range(10000, 99999);
            }
            usedNumberlist.Add(number);
            names.Add("player" + number);
        }
        return names;
    }

    /// <summary>
    /// 检测敏感词汇
    /// </summary>
    public static bool CheckInSensitiveList(string name)
    {
        // Only ASCII spaces are removed; the match is a case-sensitive substring test, and the
        // first hit returns true.
        name =  name.Replace(" ", "");
        foreach (var item in sensitiveList)
        {
            if (name.Contains(item) && !string.IsNullOrEmpty(item))
            {
                Debug.Log(item);
                return true;
            }
        }
        return false;

    }
}

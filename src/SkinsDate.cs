/*
 * Loads every CharacterInfo asset under Resources/Skins into one array, and position i in that
 * array is the skin number passed to GameDate.GetSkinLockState.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skins, loaded from Resources/Skins.
/// </summary>
public class SkinsDate : MonoBehaviour
{
    public static SkinsDate Instance;

    public Object[] SkinsDateObjects;

    void Awake()
    {
        Instance = this;
        SkinsDateObjects = Resources.LoadAll("Skins", typeof(CharacterInfo));
    }

    /// <summary>
    /// The skins still locked.
    /// </summary>
    public List<CharacterInfo> GetUnLockSkinList()
    {
        List<CharacterInfo> list = new List<CharacterInfo>();
        for (int i = 0; i < SkinsDateObjects.Length; i++)
        {
            // A skin is listed exactly when GetSkinLockState returns true for its index; an empty
            // Skins folder gives an empty list.
            if (GameDate.GetSkinLockState(i))
            {
                list.Add((CharacterInfo)SkinsDateObjects[i]);
            }
        }
        return list;
    }
}

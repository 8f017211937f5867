/*
 * Holds the gift-code window and shows it on request through a static instance set in Awake.
 */
using UnityEngine;

/// <summary>
/// Opens the gift-code window.
/// </summary>
public class GiftManage : MonoBehaviour
{
    public static GiftManage Instance;

    [Header("礼包码界面")]
    public GameObject GiftUI;

    void Awake()
    {
        Instance = this;
    }

    public void ShowGiftUI()
    {
        GiftUI.SetActive(true);
    }
}

/*
 * Shows a randomly picked skin each time the panel is enabled. After a successful rewarded ad, the
 * skin is put on the main player and saved in GameDate before the match panel opens. Skip opens
 * the match panel directly.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 试用皮肤: offers a locked skin for one race in return for a rewarded ad.
/// </summary>
public class TrySkinUI : MonoBehaviour
{
    public Button BtnAccept;
    public Button BtnSkip;
    [Header("试用皮肤图片")]
    public Image SkinImage;

    CharacterInfo skin;

    void Start()
    {
        BtnAccept.onClick.AddListener(() =>
        {
            TJADHelp.ShowIncent(ok =>
            {
                if (ok)
                {
                    GameDate.PlayerTrySkinState = true;
                    // Array.IndexOf gives -1 if skin is not in SkinsDateObjects.
                    GameDate.PlayerTrySkinStateSkinID = System.Array.IndexOf(SkinsDate.Instance.SkinsDateObjects, skin);
                    GameManager.instance.MainPlayers.GetComponent<CharacterSkin>().SetUp(skin);
                    PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.MatchPanel);
                }
            });
        });
        BtnSkip.onClick.AddListener(() =>
        {
            PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.MatchPanel);
        });
    }

    void OnEnable()
    {
        var skins = SkinsDate.Instance.GetUnLockSkinList();
        // The int overload of Random.Range excludes its maximum, so the index stays inside the
        // list as long as the list is not empty.
        skin = skins[Random.Range(0, skins.Count)];
        SkinImage.sprite = skin.icon;
    }
}

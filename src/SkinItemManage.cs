/*
 * Builds and runs the skin-shop list: one item per skin asset is cloned under this transform, and
 * item i is matched to skinList[i] by position. Each item gets a colour sprite, and its buy and
 * choose buttons are wired to handlers. A skin is bought with gold or, when ads are enabled and
 * the skin allows it, with a rewarded ad. Purchases, choices and enabling all go through
 * RefreshUI, which redraws red points, prices, in-use labels and the equipped model from GameDate.
 * The values GameDate.CurrentChooseSkinID and GameDate.CurrentAdSkinIndex are used as child
 * positions, so they rely on each item's ID equalling its position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤item管理
/// </summary>
/// 
public class SkinItemManage : MonoBehaviour
{
    /// <summary>
    /// Template cloned once per skin entry. Each clone is activated after cloning, so the template
    /// itself can be kept inactive.
    /// </summary>
    [Header("皮肤item")]
    public GameObject SkinItemGameObject; 

    /// <summary>
    /// Serialized, but Awake clears and refills it from SkinsDate, so values set in the inspector
    /// never reach play.
    /// </summary>
    [SerializeField]
    private List<CharacterInfo> skinList=new List<CharacterInfo>();

    /// <summary>
    /// Hidden after every purchase, choice and enable. Its click repeats the ad unlock for the
    /// index last stored in GameDate.CurrentAdSkinIndex.
    /// </summary>
    public Button AdBtn;

    private void Awake()
    {
        // Items must be generated first so that childCount below already counts them when IDs,
        // sprites and listeners are assigned.
        GenerateSkinItem();
        skinList.Clear();

        Object[] array = SkinsDate.Instance.SkinsDateObjects;
        for (int i = 0; i < array.Length; i++)
        {
            skinList.Add((CharacterInfo)array[i]);
            Debug.Log("皮肤的名字:" + skinList[i].name);
        }

        Debug.Log("皮肤数量:" + transform.childCount);
        // The loop indexes skinList by child position, so the transform must hold no more children
        // than there are skins.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SkinItem>().ID = i;

            // These are independent case-sensitive Contains checks, so the last match wins. A name
            // holding both "Blue" and "Red" ends with the Red sprite. A name with no colour word
            // keeps the template's sprites.
            if (skinList[i].name.Contains("Blue"))
            {
                Debug.Log(transform.GetChild(i).GetComponent<SkinItem>().LockSkinImage.sprite);
                Debug.Log( SkinPanel.Instance.Blue);
                transform.GetChild(i).GetComponent<SkinItem>().LockSkinImage.sprite = SkinPanel.Instance.Blue;
                transform.GetChild(i).GetComponent<SkinItem>().UnlockSkinImage.sprite = SkinPanel.Instance.Blue;
            }
            if (skinList[i].name.Contains("Green"))
            {
                transform.GetChild(i).GetComponent<SkinItem>().LockSkinImage.sprite = SkinPanel.Instance.Green;
                transform.GetChild(i).GetComponent<SkinItem>().UnlockSkinImage.sprite = SkinPanel.Instance.Green;
            }
            if (skinList[i].name.Contains("Purple"))
            {
                transform.GetChild(i).GetComponent<SkinItem>().LockSkinImage.sprite = SkinPanel.Instance.Purple;
                transform.GetChild(i).GetComponent<SkinItem>().UnlockSkinImage.sprite = SkinPanel.Instance.Purple;
            }
            if (skinList[i].name.Contains("Red"))
            {
                transform.GetChild(i).GetComponent<SkinItem>().LockSkinImage.sprite = SkinPanel.Instance.Red;
                transform.GetChild(i).GetComponent<SkinItem>().UnlockSkinImage.sprite = SkinPanel.Instance.Red;
            }
            if (skinList[i].name.Contains("Yellow"))
            {
                transform.GetChild(i).GetComponent<SkinItem>().LockSkinImage.sprite = SkinPanel.Instance.Yellow;
                transform.GetChild(i).GetComponent<SkinItem>().UnlockSkinImage.sprite = SkinPanel.Instance.Yellow;
            }

        }

        for (int i = 0; i < transform.childCount; i++)
        {
            // A fresh copy per iteration, because the lambdas would otherwise all capture the
            // shared loop variable and see its final value, childCount.
            int j = i;
            transform.GetChild(j).GetComponent<SkinItem>().BtnGetSkin.onClick.AddListener(() => { BtnGetSkinClick(j); });
            // Choosing only records and highlights the skin, so the refresh is chained here to
            // update labels and the model.
            transform.GetChild(j).GetComponent<SkinItem>().BtnChooseSkin.onClick.AddListener(() => { BtnChooseSkinClick(j); RefreshUI(); });
        }
    }


    #region 生成皮肤item
    /// <summary>
    /// Clones one active item per SkinsDate entry under this transform, in the same order as that
    /// array.
    /// </summary>
    private void GenerateSkinItem()
    {
        Object[] array = SkinsDate.Instance.SkinsDateObjects;
        for (int i = 0; i < array.Length; i++)
        {
            GameObject item=Instantiate(SkinItemGameObject, transform);
            item.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// 通过看广告的按钮获得皮肤
    /// </summary>
    /// <param name="index"></param>
    private void GetSkinByShowADButton(int index)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SkinItem>().SelectImage.SetActive(false);
        }
        transform.GetChild(index).GetComponent<SkinItem>().SelectImage.SetActive(true);

        // Stored in GameDate rather than passed on because the rewarded-ad callback and the AdBtn
        // click both read it later.
        GameDate.CurrentAdSkinIndex = transform.GetChild(index).GetComponent<SkinItem>().ID;

        ADGetSkin();

    }

    /// <summary>
    /// 通过金币获得皮肤
    /// </summary>
    /// <param name="index"></param>
    private void GetSkinByGold(int index)
    {
        // Example: with 500 gold and a cost of 300, the skin is unlocked and chosen, and 200 gold
        // remains.
        if (GameDate.CurrentGold >= skinList[index].cost)
        {
            Debug.Log("获得皮肤:" + transform.GetChild(index).GetComponent<SkinItem>().ID);
            GameDate.SetSkinUnlockState(transform.GetChild(index).GetComponent<SkinItem>().ID);
            GameDate.CurrentChooseSkinID = transform.GetChild(index).GetComponent<SkinItem>().ID;
            Debug.Log("是否解锁:" + GameDate.GetSkinLockState(transform.GetChild(index).GetComponent<SkinItem>().ID));

            // Gold is deducted before RefreshUI so that red points are computed against the new
            // balance.
            GameDate.CurrentGold -= skinList[index].cost;

            RefreshUI();

            // A normal ad follows a gold purchase only when the flag from ClodeMessageInit is set.
            if (ClodeMessageInit.Instance.GetGoldUnlockSkinShowInsertAd())
            {
                TJADHelp.ShowNormal();
            }
        }
        else
        {
            Debug.Log("金币不足");
            TJApp.ShowToast("金币不足");
        }

        // Runs on both success and failure, so the pressed item is highlighted even when gold is
        // short.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SkinItem>().SelectImage.SetActive(false);
        }
        transform.GetChild(index).GetComponent<SkinItem>().SelectImage.SetActive(true);

        AdBtn.gameObject.SetActive(false);


    }

    public void BtnGetSkinClick(int index)
    {
        // The ad route is taken only when ads are allowed and the skin is ad-unlockable. Every
        // other case falls back to gold.
        if (TJCfgHelp.TJCfgCanShowAD())
        {
            if (skinList[index].CanADUnLock)
            {
                GetSkinByShowADButton(index);
            }
            else
            {
                GetSkinByGold(index);
            }

        }
        else
        {
            GetSkinByGold(index);
        }

    }

    public void BtnChooseSkinClick(int index)
    {
        // Records the choice without checking lock state. The listener added in Awake runs
        // RefreshUI afterwards.
        GameDate.CurrentChooseSkinID = transform.GetChild(index).GetComponent<SkinItem>().ID;
        Debug.Log("选择皮肤:" + GameDate.CurrentChooseSkinID);


        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SkinItem>().SelectImage.SetActive(false);
        }
        transform.GetChild(index).GetComponent<SkinItem>().SelectImage.SetActive(true);

        AdBtn.gameObject.SetActive(false);

    }
    /// <summary>
    /// 刷新UI
    /// </summary>
    private void RefreshUI()
    {
        // Lock state and red points first, then price labels, then in-use labels and the equipped
        // model.
        RefreshSkinUI();
        RefreshGoldPriceUI();
        RefreshSkinState();
    }

    /// <summary>
    /// 刷新选择UI
    /// </summary>
    private void RefreshSelectState()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SkinItem>().SelectImage.SetActive(false);
        }
        // Uses the chosen skin ID as a child position, which holds because Awake sets each ID to
        // its position.
        transform.GetChild(GameDate.CurrentChooseSkinID).GetComponent<SkinItem>().SelectImage.SetActive(true);
    }


    /// <summary>
    /// 刷新解锁状态UI
    /// </summary>
    private void RefreshSkinUI()
    {
        var isShowEquip = false;
        Debug.Log("RefreshSkinUI");
        for (int i = 0; i < transform.childCount; i++)
        {
            // When GetSkinLockState(i) is false the red point is hidden. When it is true, the red
            // point shows only if the skin is affordable or ad-unlockable.
            transform.GetChild(i).GetComponent<SkinItem>().SetSkinItemState(GameDate.GetSkinLockState(i));

            if (!GameDate.GetSkinLockState(i))
            {
                transform.GetChild(i).GetComponent<SkinItem>().RedPointImage.gameObject.SetActive(false);
            }
            else
            {
                isShowEquip = true;
                // Example: with 120 gold and a cost of 100 the red point shows. With 80 gold it
                // shows only if the skin is ad-unlockable and ads are allowed.
                if (GameDate.CurrentGold >= skinList[i].cost || (skinList[i].CanADUnLock && TJCfgHelp.TJCfgCanShowAD()))
                {
                    transform.GetChild(i).GetComponent<SkinItem>().RedPointImage.gameObject.SetActive(true);
                }
                else
                {
                    transform.GetChild(i).GetComponent<SkinItem>().RedPointImage.gameObject.SetActive(false);
                }
            }
        }
        // Lit whenever any item reports true from GetSkinLockState, even if none of them is
        // affordable.
        StartPanel.Instance.RedPoint.gameObject.SetActive(isShowEquip);
    }

    private void RefreshGoldPriceUI()
    {
        for (int i = 0; i < transform.childCount; i++)
        {

            // The ad badge is hidden and the coin icon shown first, and they swap only for
            // ad-unlockable skins, so neither stays from an earlier refresh.
            transform.GetChild(i).GetComponent<SkinItem>().ADGameObject.SetActive(false);
            transform.GetChild(i).GetComponent<SkinItem>().GoldImage.gameObject.SetActive(true);
            if (TJCfgHelp.TJCfgCanShowAD())
            {
                // Ad-unlockable skins show the free-unlock label and the ad badge instead of a
                // coin price.
                if (skinList[i].CanADUnLock )
                {
                    transform.GetChild(i).GetComponent<SkinItem>().TextPriceGold.text = "免费解锁";
                    transform.GetChild(i).GetComponent<SkinItem>().GoldImage.gameObject.SetActive(false);
                    transform.GetChild(i).GetComponent<SkinItem>().ADGameObject.SetActive(true);
                }
                else
                {
                    transform.GetChild(i).GetComponent<SkinItem>().TextPriceGold.text = skinList[i].cost.ToString();
                }
            }
            else
            {
                transform.GetChild(i).GetComponent<SkinItem>().TextPriceGold.text = skinList[i].cost.ToString();
            }
        }
    }

    /// <summary>
    /// 刷新皮肤状态
    /// </summary>
    private void RefreshSkinState()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Exactly one item gets the in-use label. The chosen skin is also applied to the
            // preview model and the main player when each exists.
            if (GameDate.CurrentChooseSkinID == i)
            {
                transform.GetChild(i).GetComponent<SkinItem>().SkinStateText.text = "正在使用";
                if (SkinPanel.Instance != null)
                {
                    SkinPanel.Instance.SkinPlayerModel.GetComponent<CharacterSkin>().SetUp(skinList[GameDate.CurrentChooseSkinID]);
                }
                if (GameManager.instance.MainPlayers != null)
                {
                    GameManager.instance.MainPlayers.GetComponent<CharacterSkin>().SetUp(skinList[GameDate.CurrentChooseSkinID]);
                }
            }
            else
            {
                transform.GetChild(i).GetComponent<SkinItem>().SkinStateText.text = "使用";
            }
        }


    }

    /// <summary>
    /// Unity runs Awake before OnEnable, so the items already exist when this first refresh runs.
    /// </summary>
    private void OnEnable()
    {
        RefreshUI();
        RefreshSelectState();
        AdBtn.gameObject.SetActive(false);
    }

    private void ADGetSkin()
    {
        Debug.Log("进行解锁");
        // Defaults to true, so an exception from the config lookup is logged and the ad still
        // shows with a follow-up ad enabled.
        var isShowInsertAd = true;
        try
        {
            isShowInsertAd = ClodeMessageInit.Instance.GetIsShowInsertAdAfterIncent();
        }
        catch (System.Exception)
        {
            Debug.LogError("获取参数出现异常");
        }
        TJADHelp.ShowIncent(ok =>
        {
            // When the ad is not completed, nothing changes: no unlock, no refresh and no
            // highlight.
            if (ok)
            {
                // The index is read when the ad finishes, not when it was requested, so a newer
                // stored index takes its place.
                Debug.Log("获得皮肤:" + transform.GetChild(GameDate.CurrentAdSkinIndex).GetComponent<SkinItem>().ID);
                GameDate.SetSkinUnlockState(transform.GetChild(GameDate.CurrentAdSkinIndex).GetComponent<SkinItem>().ID);
                GameDate.CurrentChooseSkinID = transform.GetChild(GameDate.CurrentAdSkinIndex).GetComponent<SkinItem>().ID;

                Debug.Log("是否解锁:" + GameDate.GetSkinLockState(transform.GetChild(GameDate.CurrentAdSkinIndex).GetComponent<SkinItem>().ID));

                RefreshUI();

                if (ClodeMessageInit.Instance.GetGoldUnlockSkinShowInsertAd())
                {
                    TJADHelp.ShowNormal();
                }

                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).GetComponent<SkinItem>().SelectImage.SetActive(false);
                }
                transform.GetChild(GameDate.CurrentAdSkinIndex).GetComponent<SkinItem>().SelectImage.SetActive(true);

                AdBtn.gameObject.SetActive(false);

                // Records one analytics event per successful ad unlock.
                TGAnalyzeEventHelp.AnalyzeEvent("adunlock", null);

            }

        }, isShowInsertAd);
    }

    void Start()
    {
        // Repeats the ad unlock for whatever index GetSkinByShowADButton last stored.
        AdBtn.onClick.AddListener(() =>
        {
            ADGetSkin();
        });
    }


    void Update()
    {
    }
}

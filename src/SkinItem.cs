using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One shop entry for a skin, switching between locked and unlocked visuals.
/// </summary>
public class SkinItem : MonoBehaviour
{
    /// <summary>
    /// 未解锁
    /// </summary>
    public GameObject Locked;

    /// <summary>
    /// 已解锁
    /// </summary>
    public GameObject Unlock;

    /// <summary>
    /// 广告图标
    /// </summary>
    [Header("广告图标")]
    public GameObject ADGameObject;

    /// <summary>
    /// 小手默认位置
    /// </summary>
    public UnityEngine.UI.Image SkinImage;

    /// <summary>
    /// 选中状态
    /// </summary>
    [Header("选中状态")]
    public GameObject SelectImage;

    /// <summary>
    /// 未解锁展示皮肤
    /// </summary>
    [Header("没有解锁展示皮肤")]
    public Image UnlockSkinImage;

    /// <summary>
    /// 已经解锁展示皮肤
    /// </summary>
    [Header("解锁展示皮肤")]
    public Image LockSkinImage;

    /// <summary>
    /// 红点图片
    /// </summary>
    [Header("红点图片")]
    public Image RedPointImage;
    

    /// <summary>
    /// 小手皮肤ID
    /// </summary>
    public int ID = 0;

    /// <summary>
    /// 获取皮肤按钮
    /// </summary>
    public Button BtnGetSkin;

    /// <summary>
    /// 选择皮肤按钮
    /// </summary>
    public Button BtnChooseSkin;

    /// <summary>
    /// 花费的金币数
    /// </summary>
    public Text TextPriceGold;

    /// <summary>
    /// 皮肤的状态
    /// </summary>
    public Text SkinStateText;

    /// <summary>
    /// 金币图片
    /// </summary>
    [Header("金币图片")]
    public Image GoldImage;

    /// <summary>
    /// The Locked and Unlock objects are always set opposite each other; both references must be
    /// assigned.
    /// </summary>
    public void SetSkinItemState(bool isLocked)
    {
        Locked.SetActive(isLocked);
        Unlock.SetActive(!isLocked);
    }

    /// <summary>
    /// This method leaves the item unchanged.
    /// </summary>
    public void SetSkinColor(Color skinColor)
    {
        
    }

    void Start()
    {
    }

    void Update()
    {
    }
}

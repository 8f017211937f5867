using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤界面
/// </summary>
public class SkinPanel : SceneCtrl
{
    public static SkinPanel Instance;

    /// <summary>
    ///  返回按钮 
    /// </summary>
    public Button BtnBack;

    /// <summary>
    /// 金币文本
    /// </summary>
    public Text GoldText;

    /// <summary>
    /// 展示皮肤的模特
    /// </summary>
    [Header("展示皮肤的模特")]
    public GameObject SkinPlayerModel;
    /// <summary>
    /// 广告
    /// </summary>
    public GameObject AdGameObject;

    /// <summary>
    /// 蓝色皮肤
    /// </summary>
    public Sprite Blue;
    /// <summary>
    /// 红色皮肤
    /// </summary>
    public Sprite Red;
    /// <summary>
    /// 绿色皮肤
    /// </summary>
    public Sprite Green;
    /// <summary>
    /// 紫色皮肤
    /// </summary>
    public Sprite Purple;
    /// <summary>
    /// 黄色皮肤
    /// </summary>
    public Sprite Yellow;
    /// <summary>
    /// 显示皮肤页面计数
    /// </summary>
    private static int ShowSkinPanelCount = 0;

    /// <summary>
    /// Publishes this instance through the static Instance; the last SkinPanel to wake wins, and
    /// the field is never cleared.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        BtnBack.onClick.AddListener(() =>
        {
            PanelManager.mInstance.HidePanel(true);
            SoundManager.instance.PlaySound(SoundManager.instance.click);
        });
    }
    void OnEnable()
    {
        RefreshGoldUI();
        // Subscribed on every enable and removed in OnDisable, so the gold label updates only
        // while the panel is visible.
        GameDate.CheckCurrentGold += RefreshGoldUI;
        TGAnalyzeEventHelp.AnalyzeEvent("skinshow", null);
        TJADHelp.RemoveBanner();
        // Static, so the count survives the panel being destroyed and recreated; it is reset only
        // when an interstitial is shown.
        ShowSkinPanelCount++;
        //显示正常广告
        if(ShowSkinPanelCount%ClodeMessageInit.Instance.GetShowNormalAfterShowSkinPanel()==0)
        {
            // With a configured value of 3, the 3rd, 6th, 9th opening shows an ad; a value of 0
            // would make the modulo throw.
            ShowSkinPanelCount = 0;
            TJADHelp.ShowNormal();
        }


    }
    void RefreshGoldUI()
    {
        GoldText.text = GameDate.CurrentGold.ToString();
    }
    void OnDisable()
    {
        GameDate.CheckCurrentGold -= RefreshGoldUI;
    }
    // Update is called once per frame
    void Update()
    {
    }
}

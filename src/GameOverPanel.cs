using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 结算界面: the result, the gold won, doubled by a rewarded ad, and the way on to the next race.
/// </summary>
public class GameOverPanel : SceneCtrl
{
    [Header("胜利")]
    public GameObject WinState;
    [Header("失败")]
    public GameObject LoseState;
    [Header("金币文本")]
    public Text GoldText;
    [Header("胜利获得金币")]
    public int WinGold = 100;
    [Header("双倍领取按钮")]
    public Button BtnDouble;
    [Header("继续按钮")]
    public Button BtnContinue;

    int gold;
    bool paid;

    void Start()
    {
        BtnDouble.onClick.AddListener(() =>
        {
            TJADHelp.ShowIncent(ok =>
            {
                if (ok && !paid)
                {
                    Pay(WinGold * GameManager.CoinMultiple);
                    BtnDouble.gameObject.SetActive(false);
                }
            });
        });
        BtnContinue.onClick.AddListener(() =>
        {
            if (!paid)
            {
                Pay(gold);
            }
            // The loading scene loads the race GameDate now names.
            SceneManager.LoadScene(0);
        });
    }

    void OnEnable()
    {
        bool won = GameManager.instance.playerWon;
        WinState.SetActive(won);
        LoseState.SetActive(!won);
        BtnDouble.gameObject.SetActive(won);
        gold = won ? WinGold : 0;
        GoldText.text = gold.ToString();
        paid = false;
    }

    void Pay(int amount)
    {
        paid = true;
        GoldText.text = amount.ToString();
        GameDate.CurrentGold += amount;
    }
}

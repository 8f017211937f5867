/*
 * Lets the player edit, validate and save a name, or take a random name that is saved at once, and
 * shows an interstitial every few random clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class NamePanel : MonoBehaviour
{
    public InputField inputField;
    // 记录随机名字点击数量
    static private int RandomClikNameCount = 0;
    // Start is called before the first frame update
    public void Start()
    {
        inputField.text = NameCreater.GetPlayerName();
    }
    public void Submit()
    {
        // Both rejections restore the stored name and save nothing.
        if (string.IsNullOrEmpty(inputField.text))
        {
            Debug.Log("名字不能为空");
            inputField.text = NameCreater.GetPlayerName();
            return;
        }
        if (NameCreater.CheckInSensitiveList(inputField.text))
        {
            Debug.Log("名字包含敏感词汇");
            inputField.text = NameCreater.GetPlayerName();
            return;
        }
        NameCreater.SetPlayerName(inputField.text);
        // 埋点上传修改名字次数
         TGAnalyzeEventHelp.AnalyzeEvent("name");
    }

    public void RandomName()
    {
        // GetName(1, 0) asks for one list name and no generated ones.
        string name = NameCreater.GetName(1, 0)[0];
        inputField.text = name;
        NameCreater.SetPlayerName(name);
        // 埋点上传修改名字次数
        TGAnalyzeEventHelp.AnalyzeEvent("randomName");
        // 统计随机点击次数
        RandomClikNameCount++;
        SoundManager.instance.PlaySound(SoundManager.instance.click);
        // 埋点上传修改名字次数
        TGAnalyzeEventHelp.AnalyzeEvent("name");

        // Example: with a configured 2, the second click gives 2 % 2 == 0, resets the count and
        // requests the ad; a configured 0 makes the modulo throw DivideByZeroException.
        if (RandomClikNameCount % ClodeMessageInit.Instance.GetShowNormalAfterClickRandNameCount() == 0)
        {
            RandomClikNameCount = 0;
            // 达标
            TJADHelp.ShowNormal();
        }
    }
}

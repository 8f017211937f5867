/*
 * Answers two yes-or-no questions from the ad SDK state and the app channel. On Android and
 * iPhone, TJCfgCanShowAD returns true when the channel tag is present, otherwise TJCfg.adOpen when
 * any other tag exists, and false with no tags. On every other platform, the editor included, it
 * returns true.
 */
using UnityEngine;
using VELMENEX;
public class TJCfgHelp : MonoBehaviour
{

    public static bool TJCfgCanShowAD()
    {
        Debug.Log("TJCfg"+TJCfg.adOpen);
        Debug.Log("TJAds.tags count" + TJAds.tags.Count);
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                if (TJAds.tags.Contains(TJAds.Tag.channel))
                {
                    Debug.Log("-----------------Tag.channel----------------------");
                    return true;
                }
                else if (TJAds.tags.Count >= 1 && !TJAds.tags.Contains(TJAds.Tag.channel))
                {
                    Debug.Log("------Tag.no.channel-tags.Count >= 1---------------");
                    if (TJCfg.adOpen)
                        return true;
                    else
                        return false;
                }
                else if (TJAds.tags.Count <= 0)
                {
                    Debug.Log("------------------tags.Count<=0-------------------");
                    return false;
                }
                return false;
        }
        return true;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public static bool TJCfgCanShowPay()
    {
        // Equals is case sensitive, so only the exact channel "huawei" gives true.
        if (TJApp.channel.Equals("huawei"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}

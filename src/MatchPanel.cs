using System.Collections;
using UnityEngine;

/// <summary>
/// 匹配界面: shown while rivals are matched, then opens the game panel.
/// </summary>
public class MatchPanel : SceneCtrl
{
    [Header("匹配时间")]
    public float MatchTime = 2f;

    void OnEnable()
    {
        GameDate.HasShowStartPanelGuide = true;
        StartCoroutine(DelayOpenGamePanel());
    }

    IEnumerator DelayOpenGamePanel()
    {
        yield return new WaitForSecondsRealtime(MatchTime);
        PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.GamePanel);
    }
}

using UnityEngine;

/// <summary>
/// Shows one panel at a time.
/// </summary>
public class PanelManager : MonoSingleMode<PanelManager>
{
    public enum mSceneNameEnum
    {
        StartPanel,
        SkinPanel,
        MatchPanel,
        GamePanel,
        GameOverPanel
    }

    public SceneCtrl[] mSceneCtrlArray;

    SceneCtrl currentPanel;
    SceneCtrl lastPanel;

    protected override void Awake()
    {
        base.Awake();
        mSceneCtrlArray = GetComponentsInChildren<SceneCtrl>(true);
    }

    /// <summary>
    /// Shows the named panel and hides the one shown before.
    /// </summary>
    public void OpenPanel(mSceneNameEnum name, System.Action callback = null)
    {
        for (int i = 0; i < mSceneCtrlArray.Length; i++)
        {
            if (mSceneCtrlArray[i].name == name.ToString())
            {
                if (currentPanel != null && currentPanel != mSceneCtrlArray[i])
                {
                    currentPanel.gameObject.SetActive(false);
                }
                lastPanel = currentPanel;
                currentPanel = mSceneCtrlArray[i];
                currentPanel.gameObject.SetActive(true);
                Debug.Log("OpenPanel:" + name);
            }
        }
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Hides the current panel and, when showLast is true, shows the one before it again.
    /// </summary>
    public void HidePanel(bool showLast)
    {
        if (currentPanel != null)
        {
            currentPanel.gameObject.SetActive(false);
        }
        currentPanel = showLast ? lastPanel : null;
        lastPanel = null;
        if (currentPanel != null)
        {
            currentPanel.gameObject.SetActive(true);
        }
    }
}

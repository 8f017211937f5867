using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏界面: the progress bar with one marker a runner, and the run button.
/// </summary>
public class GamePanel : SceneCtrl
{
    public static GamePanel Instance;

    [Header("进度条")]
    public Transform ProgressBar;

    [Header("进度条长度")]
    public float ProgressBarLength = 500f;

    /// <summary>
    /// Marker templates, 0 for the player and 1 for a rival.
    /// </summary>
    [Header("进度标记")]
    public GameObject[] TrackerPrefab;

    /// <summary>
    /// The run button; while it is held the player keeps running.
    /// </summary>
    [Header("跑步按钮")]
    public PlayerInputUI RunButton;

    bool runPressed;

    List<GameObject> trackerPrefabList = new List<GameObject>();
    List<CharacterController> trackerRunnerList = new List<CharacterController>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Called while the panel may still be inactive, so it relies on nothing set in Awake.
    /// </summary>
    public void InitTracker(CharacterController runner, CharacterInfo skin, float trackerScale, int type)
    {
        GameObject tracker = Instantiate(TrackerPrefab[type], ProgressBar);
        tracker.SetActive(true);
        tracker.transform.localScale = Vector3.one * trackerScale;
        if (skin != null)
        {
            tracker.GetComponent<Image>().sprite = skin.icon;
        }
        trackerPrefabList.Add(tracker);
        trackerRunnerList.Add(runner);
    }

    public void ClearTrackerPrefabList()
    {
        for (int i = 0; i < trackerPrefabList.Count; i++)
        {
            Destroy(trackerPrefabList[i]);
        }
        trackerPrefabList.Clear();
        trackerRunnerList.Clear();
    }

    void OnEnable()
    {
        // The start panel shows the result of the race that follows.
        GameDate.PlayerWinGame = false;
        GameManager.instance.DelayStartGame();
    }

    /// <summary>
    /// Called as the run button's pointer goes down (true) and up (false).
    /// </summary>
    public void PressRun(bool value)
    {
        runPressed = value;
        if (!value)
        {
            RunButton.Move(false);
        }
    }

    void Update()
    {
        if (runPressed)
        {
            RunButton.Move(true);
        }
        for (int i = 0; i < trackerPrefabList.Count; i++)
        {
            if (trackerRunnerList[i] != null)
            {
                trackerPrefabList[i].transform.localPosition = new Vector3(trackerRunnerList[i].CharaterProgress * ProgressBarLength, 0, 0);
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Opens the rating window.
/// </summary>
public class CommitUI : MonoBehaviour
{
    public static CommitUI Instance;

    [Header("打分界面")]
    public GameObject CommitWindow;

    void Awake()
    {
        Instance = this;
    }

    public void ShowCommitUI()
    {
        CommitWindow.SetActive(true);
    }
}

using VELMENEX;
using UnityEngine;

/// <summary>
/// Instance methods that mirror TGAnalyzeEventHelp; Instance is whichever TJSDK ran Awake last.
/// </summary>
public class TJSDK : MonoBehaviour
{

    /// <summary>
    /// 实例
    /// </summary>
    public static TJSDK Instance;
    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowToast(string name)
    {
        //只能在主线程中调用
        TJApp.ShowToast(name);
    }

    /// <summary>
    /// 埋点统计
    /// </summary>
    public void AnalyzeEvent(string level)
    {
        // Goes through VELMENEX.GSA.Api.Event, not TJGsa.Event as TGAnalyzeEventHelp does.
        VELMENEX.GSA.Api.Event(new TJGsa.Param() { id = level });
    }
    public void AnalyzeFailLevel(string level)
    {
        TJGsa.LevelFail(new TJGsa.Param() { id = level });
    }
    public void AnalyzeStartLevel(string level)
    {
        TJGsa.LevelStart(new TJGsa.Param() { id = level });
    }
    public void AnalyzeFinishLevel(string level)
    {
        TJGsa.LevelFinish(new TJGsa.Param() { id = level });
    }
}

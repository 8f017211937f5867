using UnityEngine;

public class VibratorManage : MonoBehaviour
{

    /// <summary>
    /// 实例
    /// </summary>
    public static VibratorManage Instance;
    //震动管理
    private Vibrator vibrator;
    
    void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
    }



    /// <summary>
    /// 震动
    /// </summary>
    public void Vibrate(long time)
    {
        Debug.Log("震动:" + time);
        // On other platforms this only logs.
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                // Created on first use and reused afterwards.
                if (vibrator == null)
                {
                    vibrator = new Vibrator();
                }
                vibrator.vibrate(time);
            }
            catch (System.Exception)
            {
                // Any failure, including creating the JNI objects, is logged and swallowed so
                // gameplay continues.
                Debug.LogError("震动出现问题,请检测震动权限");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BannerManage : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(IEnumerator_ShowUpAutoRefreshBanner());
    }


    // Update is called once per frame
    void Update()
    {
    }
    //横幅一分钟自动刷新
    IEnumerator IEnumerator_ShowUpAutoRefreshBanner()
    {
        // Calls ShowDownBanner at once, then again every 60 seconds until this object is disabled
        // or destroyed.
        while (true)
        {
            TJADHelp.ShowDownBanner();
            yield return new WaitForSeconds(60);
        }
    }
}

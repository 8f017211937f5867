using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ServicesManager : MonoBehaviour
{

    public static ServicesManager instance { get; set; }

    void Awake()
    {
        // A reloaded scene brings a new manager; the newer one replaces the kept one.
        if (instance != null && instance != this) Destroy(instance.gameObject);
        instance = this;
    }

    void Start()
    {
        // Kept across scene loads until a newer one replaces it.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the bottom banner every 60 seconds of scaled time for as long as it runs; it never
    /// ends by itself.
    /// </summary>
    IEnumerator IEnumerator_ShowUpAutoRefreshBanner()
    {
        while (true)
        {
           
                TJADHelp.ShowDownBanner();
           
            yield return new WaitForSeconds(60);
        }
    }

}

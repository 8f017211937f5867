using UnityEngine;
using UnityEngine.SceneManagement;
public class QuitGameManage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The Android back button is reported as Escape, so pressing back quits the game.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
            Debug.Log("退出游戏");
        }
    }
}

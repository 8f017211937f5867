/*
 * Chooses a level and loads the scene named by its number asynchronously, holding activation back
 * while loading. The coroutine treats Unity's held progress of 0.9 as done, then lets the scene
 * activate and runs the optional callback once. Update separately waits for the operation's own
 * progress to reach 1 and opens the start panel a single time, with FinishLoadScene as the guard.
 * Every number that can be chosen must name a scene in the build.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class LoadingScreen : MonoBehaviour
{

    private float progressValue;
    private Slider slider;
    AsyncOperation async;
    bool FinishLoadScene;

    AsyncOperation operation;

    void Awake()
    {
        FinishLoadScene = false;
    }
    // Start is called before the first frame update
    void Start()
    {
        int level =5;
        //使用随机关卡
        if (GameDate.CurrentLevel >= 39)
        {
            // Integer Range excludes its maximum, so levels from 39 on pick scenes 5 to 29.
            level = UnityEngine.Random.Range(5, 30);

        }
        else
        {
            level = GameDate.CurrentLevel;
        }
        StartCoroutine(LoadNextScene(level.ToString(), () => {
            Debug.Log("场景加载完成....");
        }));
    }

    /// <summary>
    /// 异步加载下个场景
    /// </summary>
    /// <param name="sceneName">场景名子</param>
    /// <param name="act">预留接口 可以加载完之后做一些处理</param>
    IEnumerator LoadNextScene(string sceneName, Action act = null)
    {
        FinishLoadScene = false;

        operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);

        // The null check skips the whole loop when Unity returns no operation.
        if (operation != null)
        {
            float progress = 0f;

            // With activation held, Unity stops progress at 0.9 and isDone stays false, so the
            // loop keeps waiting.
            operation.allowSceneActivation = false;

            while (operation.isDone != true)
            {
                if (operation.progress < 0.9f)
                {
                    progress = operation.progress;
                }
                else
                {
                    // 0.9 counts as fully loaded, because progress never rises further until
                    // activation is allowed.
                    progress = 1f;
                }
                if (progress >= 1f)
                {
                    Debug.Log("场景全部加载完成...");
                }

                Debug.Log("-----progressValue--------" + progress);
                if (progress >= 0.99f)
                {
                    operation.allowSceneActivation = true;
                    if (act != null)
                    {
                        act();
                        // Cleared so the callback runs once, although the loop keeps yielding
                        // until isDone.
                        act = null;
                    }
                }
                yield return null;
            }
            Debug.Log("this.operation.progress:" + operation.progress);
            Debug.Log("this.operation.isDone:" + operation.isDone);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the operation itself, which reaches 1 only once the scene has activated; the flag
        // limits OpenPanel to a single call.
        if (operation != null && operation.progress >= 1f)
        {
            if (!FinishLoadScene)
            {
                FinishLoadScene = true;
                PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.StartPanel);
                Debug.Log("异步加载进度完成");
            }

        }
    }
}

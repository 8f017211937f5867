/*
 * Runs GET requests as coroutines on a single host component, which the static ins property finds
 * or creates on first use and then reuses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
/// <summary>
/// 获取网络数据 webRequest 的帮助类
/// </summary>
public class UnityWebRequestHelper : MonoBehaviour
{
    static UnityWebRequestHelper _ins;

    static UnityWebRequestHelper ins { get
        {
            if (_ins == null)
            {
                // FindObjectsOfTypeAll also returns inactive objects and assets; the scene name
                // test below skips assets such as prefabs.
                foreach (var item in Resources.FindObjectsOfTypeAll<GameObject>())
                {
                    if (item.name == typeof(UnityWebRequestHelper).Name)
                    {
                        if (item.scene.name != null)
                        {
                            // If the named object lacks the component, this is null and a new host
                            // is created below.
                            _ins = item.GetComponent<UnityWebRequestHelper>();
                            break;
                        }
                    }
                }
            }
            if (_ins == null)
            {
                _ins = new GameObject(typeof(UnityWebRequestHelper).Name).AddComponent<UnityWebRequestHelper>();
                if (Application.isPlaying)
                {
                    // Keeps the host, and any requests it is running, across scene loads.
                    DontDestroyOnLoad(_ins);
                }
            }
            return _ins;
        }
    }
    
    private static IEnumerator _Get(string url, Action<UnityWebRequest> action)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.Send();

        if (!string.IsNullOrEmpty(request.error))
        {
            Debug.LogError(request.error);
        }
        // The callback runs even when the request failed, so callers must check request.error
        // themselves. The request is released once the callback returns.
        if (action != null)
        {
            action(request);
        }
        request.Dispose();
    }
    public static void Get(string url, Action<UnityWebRequest> action)
    {
        if (string.IsNullOrEmpty(url))
        {
            // An empty or null url returns without calling the callback.
            return;
        }
        ins.StartCoroutine(_Get(url, action));
    }
}

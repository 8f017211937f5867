/*
 * Promotional icon components. The channel-specific variant removes itself unless the app channel
 * string contains its expected name, and its click calls a static Java singleton. ChannelPromo1
 * stays hidden until remote config arrives, then either destroys itself or shows the promo chosen
 * from a shared weight table. A repeating shake animation draws attention to it.
 */
namespace VELMENEX.SDK.redsystem {
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections;
    using System.Collections.Generic;
    using System;
    using UnityEngine.SceneManagement;
    using UnityEngine.Events;
    using UnityEngine.Networking;
    using UnityEngine.EventSystems;

    public class ChannelPromo : MonoBehaviour {
    }

    public class ChannelPromo_oppo : MonoBehaviour {
        void Awake() {
            if (!VELMENEX.APP.Api.channel.Contains("oppo")) {
                GameObject.Destroy(gameObject);
            }
        }
        public void OnClick() {
            using (AndroidJavaClass clsAct = new AndroidJavaClass("tj.sdk.nearme.game.Act")) {
                AndroidJavaObject clsAPI = clsAct.GetStatic<AndroidJavaObject>("ins");
                clsAPI.Call("JumpGameRecommend");
            }
        }
    }

    public class ChannelPromo1 : ChannelPromo {
        public ChannelPromoItem promoItem;
        /// <summary>
        /// Downloaded sprites cached by URL and shared by every instance.
        /// </summary>
        static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        /// <summary>
        /// Built once per process on the first successful Start. Counts carry over between
        /// instances, and ids missing from that first list are never added.
        /// </summary>
        static Dictionary<string, float> showDic;

        List<ChannelPromoData> channelPromoList;
        const string eventTag = "CP1";
        private void Awake() {
            ChannelPromoData.Install();
            ChannelPromoData.Event(eventTag + "-Awake");
            promoItem.SetTag(eventTag);
        }
        void Start() {
            // Hidden until config arrives. Disabling also stops the shake coroutines that OnEnable
            // started.
            gameObject.SetActive(false);

            TJCfg.WaitForData(() => { 
            // Unity's overloaded equality makes this true once the object is destroyed, so a late
            // callback exits.
            if (this == null) { return; }
            
                channelPromoList = ChannelPromoData.GetList();
                if (TJCfg.adOpen && TJCfg.GetModuleState(eventTag.ToLower()) && channelPromoList.Count > 0) {
                    if (showDic == null) {
                        showDic = new Dictionary<string, float>();
                        foreach (var item in channelPromoList) {
                            string id = item.id;
                            if (string.IsNullOrEmpty(id)) {
                                id = item.promoPackageName;
                            }
                            showDic[id] = 0;
                        }
                    }
                    ChannelPromoData.Event(eventTag + "-Start");

                    gameObject.SetActive(true);
                    ShowIcon();
                } else {
                    GameObject.Destroy(gameObject);
                }
            });
        }
        /// <summary>
        /// Picks the entry with the lowest weight and adds 1/promoValue to it. With promoValue 2
        /// for A and 1 for B, after one show each A holds 0.5 and B holds 1, so A appears again
        /// first.
        /// </summary>
        void ShowIcon() {
            List<KeyValuePair<string, float>> sortedCounts = new List<KeyValuePair<string, float>>();
            foreach (KeyValuePair<string, float> i in showDic) {
                sortedCounts.Add(i);
            }
            sortedCounts.Sort((KeyValuePair<string, float> a, KeyValuePair<string, float> b) =>
            {
                return a.Value > b.Value ? 1 : a.Value < b.Value ? -1 : 0;
            });
            foreach (var item in channelPromoList) {
                string id = item.id;
                if (string.IsNullOrEmpty(id)) {
                    id = item.promoPackageName;
                }
                if (id == sortedCounts[0].Key) {
                    promoItem.Show(item);
                    // Replaced on every show. Each click moves on to the next lowest-weighted
                    // promo.
                    promoItem.onClick = (promoItem) =>
                    {
                        ShowIcon();
                    };

                    showDic[id] += (1 / float.Parse(item.promoValue));
                    break;
                }
            }
        }

        IEnumerator GetSprite(string url, Action<Sprite> action) {
            if (sprites.ContainsKey(url)) {
                // A cached sprite is still delivered a frame later, so callers always receive it
                // asynchronously.
                yield return 1;
                action(sprites[url]);
            } else {
                WWW www = new WWW(url);
                yield return www;
                if (string.IsNullOrEmpty(www.error) && www.texture != null) {
                    sprites[url] = Sprite.Create(www.texture, new Rect(0f, 0f, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
                    action(sprites[url]);
                } else {
                    // A failed download or missing texture passes null to the callback.
                    action(null);
                }
            }
        }

        private void OnEnable() {
            StartCoroutine(CycleAnim());
        }
        /// <summary>
        /// Starts a 0.75-second shake every 2.5 seconds for as long as the object stays enabled.
        /// </summary>
        IEnumerator CycleAnim() {
            while (true) {
                StartCoroutine(ShakeAnim());
                yield return new WaitForSeconds(2.5f);
            }
        }

        IEnumerator ShakeAnim() {
            for (float t = 0; t <= 0.75f; t += Time.deltaTime) {
                var rad = t * Mathf.PI * 6;
                // sin(6πt) gives 2.25 swings within 0.75 seconds, and the amplitude falls linearly
                // from 25 degrees to zero. At t = 1/12 the angle is about 22.2 degrees.
                transform.localEulerAngles = Vector3.forward * Mathf.Sin(rad) * 25 * (1 - t / 0.75f);
                yield return 1;
            }
            // The last frame can stop short of 0.75 seconds, so the rotation is reset explicitly.
            transform.localEulerAngles = Vector3.zero;
        }
    }

}

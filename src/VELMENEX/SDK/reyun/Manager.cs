/*
 * Creates one persistent GameObject carrying this component after the first scene loads. On
 * Android it sends a scene-load event through a static Java bridge class. Start calls the base
 * class's DoInit, and the OnInit override registers, logs in and sends a scene-start event, again
 * on Android only. Other platforms make no calls.
 */
namespace VELMENEX.SDK.reyun {
    using DevKit;
    using UnityEngine;
    public class Manager : KBI<Manager> {
        static Manager ins;
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        static void Init() {
            // Guards against a second instance, and DontDestroyOnLoad keeps it across scene
            // changes.
            if(ins == null) {
                ins = new GameObject("reyun").AddComponent<Manager>();
                GameObject.DontDestroyOnLoad(ins);
                switch (Application.platform) {
                    case RuntimePlatform.Android: {
                            using (AndroidJavaClass clsAct = new AndroidJavaClass("tj.sdk.reyun.Api")) {
                                clsAct.CallStatic("Event", null, "reyun_Scene_Load");
                            }
                        }
                        break;
                }
            }
        }


        public override void OnInit() {
            switch (Application.platform) {
                case RuntimePlatform.Android: {
                        using (AndroidJavaClass clsAct = new AndroidJavaClass("tj.sdk.reyun.Api")) {
                            clsAct.CallStatic("Register");
                            // Register is called before Loggedin, and the scene-start event
                            // follows both.
                            clsAct.CallStatic("Loggedin");
                            clsAct.CallStatic("Event", null, "reyun_Scene_Start");
                        }
                    }
                    break;
            }
        }

        void Start() {
            DoInit();
        }
    }
}

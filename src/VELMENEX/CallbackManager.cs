/*
 * Maps generated string keys to callback bundles and dispatches text messages of the form
 * key|event|param to them. One CallbackManager is created after the first scene loads and kept
 * across scene changes. Each CallbackInfo holds five tables, one per delegate arity from none to
 * four arguments, and each table maps a key to a combined multicast delegate. Run calls each
 * subscriber separately, so one that throws is logged without stopping the others.
 */
namespace VELMENEX {
    using System;
    using System.Collections;
    using UnityEngine;

    public class CallbackManager : MonoBehaviour {
        static CallbackManager ins;

        /// <summary>
        /// Runs once after the first scene loads. The null check prevents a second instance, and
        /// DontDestroyOnLoad keeps it alive through scene loads.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        static void Init() {
            if (ins == null) {
                ins = new GameObject("CallbackManager").AddComponent<CallbackManager>();
                GameObject.DontDestroyOnLoad(ins);
            }
        }

        /// <summary>
        /// The message needs at least two separators: "k|Done|" splits into "k", "Done" and "",
        /// which runs the no-argument handlers. "k|Done|x|y" passes only "x".
        /// </summary>
        private void ExternCallback(string msg) {
            string[] l = msg.Split('|');
            string c = l[0];
            string e = l[1];
            string p = l[2];
            Debug.Log("ExternCallback = " + c + " - " + e + " - " + p);
            if (string.IsNullOrEmpty(p)) {
                // The event text must exactly match an EventType member, or Enum.Parse throws. The
                // boxed enum value becomes the lookup key, so handlers must be registered under
                // that same enum value.
                Get(c).Run((EventType)Enum.Parse(typeof(EventType), e));
            } else {
                // A parameter routes to Run<string>, which reads only the one-argument table, so
                // these handlers must be registered as Action<string>.
                Get(c).Run((EventType)Enum.Parse(typeof(EventType), e), p);
            }

        }

        /// <summary>
        /// Shared by all instances. Set only adds entries, and nothing here removes them.
        /// </summary>
        static Hashtable callbacks = new Hashtable();

        /// <summary>
        /// Returns the key that the sender must later put first in the message.
        /// </summary>
        public static string Set(CallbackInfo cbi) {
            string guid = VELMENEX.Guid.New();
            callbacks[guid] = cbi;
            return guid;
        }
        /// <summary>
        /// An unknown key yields an empty bundle, so dispatching to it does nothing instead of
        /// failing.
        /// </summary>
        public static CallbackInfo Get(string guid) {
            CallbackInfo cb = callbacks[guid] as CallbackInfo;
            if (cb == null) {
                cb = new CallbackInfo();
            }
            return cb;
        }

    }


    public class CallbackInfo {
        /// <summary>
        /// Hashtable.Clone copies only the tables. Delegates are immutable, so adding to the clone
        /// leaves the original's subscribers unchanged.
        /// </summary>
        public CallbackInfo Clone() {
            return new CallbackInfo() {
                callbacks = callbacks.Clone() as Hashtable,
                callbacks1 = callbacks1.Clone() as Hashtable,
                callbacks2 = callbacks2.Clone() as Hashtable,
                callbacks3 = callbacks3.Clone() as Hashtable,
                callbacks4 = callbacks4.Clone() as Hashtable,
            };
        }

        Hashtable callbacks = new Hashtable();
        public Action Get(object key) {
            if (key == null) {
                // A null key is read as the empty string, since Hashtable rejects null keys.
                key = string.Empty;
            }
            return callbacks[key] as Action;
        }
        public void Set(object key, Action value) {
            callbacks[key] = value;
        }

        public void Add(object key, Action value) {
            // Combining with a null delegate gives the new one, so the first Add acts like Set.
            // Adding the same handler twice makes it run twice.
            Set(key, Get(key) + value);
        }

        public void Run(object key) {
            Action action = Get(key);
            if (action != null) {
                // Each subscriber is invoked on its own so that an exception in one is logged and
                // the rest still run.
                Delegate[] delegates = action.GetInvocationList();
                for (int i = 0; i < delegates.Length; i++) {
                    try {
                        (delegates[i] as Action)();
                    } catch (Exception e) {
                        Debug.LogException(e);
                    }

                }
            }
        }


        Hashtable callbacks1 = new Hashtable();
        public Action<T1> Get<T1>(object key) {
            if (key == null) {
                key = string.Empty;
            }
            // The cast fails quietly for another type argument: an entry stored as Action<string>
            // read through Get<object> returns null. Add then replaces that entry.
            return callbacks1[key] as Action<T1>;
        }
        public void Set<T1>(object key, Action<T1> value) {
            callbacks1[key] = value;
        }

        public void Add<T1>(object key, Action<T1> value) {
            Set(key, Get<T1>(key) + value);
        }
        public void Run<T1>(object key, T1 t1) {
            Action<T1> action = Get<T1>(key);
            if (action != null) {
                Delegate[] delegates = action.GetInvocationList();
                for (int i = 0; i < delegates.Length; i++) {
                    try {
                        (delegates[i] as Action<T1>)(t1);
                    } catch (Exception e) {
                        Debug.LogException(e);
                    }
                }
            }
        }

        Hashtable callbacks2 = new Hashtable();
        public Action<T1, T2> Get<T1, T2>(object key) {
            if (key == null) {
                key = string.Empty;
            }
            return callbacks2[key] as Action<T1, T2>;
        }

        public void Set<T1, T2>(object key, Action<T1, T2> value) {
            callbacks2[key] = value;
        }

        public void Add<T1, T2>(object key, Action<T1, T2> value) {
            Set(key, Get<T1, T2>(key) + value);
        }

        public void Run<T1, T2>(object key, T1 t1, T2 t2) {
            Action<T1, T2> action = Get<T1, T2>(key);
            if (action != null) {
                Delegate[] delegates = action.GetInvocationList();
                for (int i = 0; i < delegates.Length; i++) {
                    try {
                        (delegates[i] as Action<T1, T2>)(t1, t2);
                    } catch (Exception e) {
                        Debug.LogException(e);
                    }

                }
            }
        }

        Hashtable callbacks3 = new Hashtable();
        public Action<T1, T2, T3> Get<T1, T2, T3>(object key) {
            if (key == null) {
                key = string.Empty;
            }
            return callbacks3[key] as Action<T1, T2, T3>;
        }

        public void Set<T1, T2, T3>(object key, Action<T1, T2, T3> value) {
            callbacks3[key] = value;
        }

        public void Add<T1, T2, T3>(object key, Action<T1, T2, T3> value) {
            Set(key, Get<T1, T2, T3>(key) + value);
        }

        public void Run<T1, T2, T3>(object key, T1 t1, T2 t2, T3 t3) {
            Action<T1, T2, T3> action = Get<T1, T2, T3>(key);
            if (action != null) {
                Delegate[] delegates = action.GetInvocationList();
                for (int i = 0; i < delegates.Length; i++) {
                    try {
                        (delegates[i] as Action<T1, T2, T3>)(t1, t2, t3);
                    } catch (Exception e) {
                        Debug.LogException(e);
                    }

                }
            }
        }

        Hashtable callbacks4 = new Hashtable();
        public Action<T1, T2, T3, T4> Get<T1, T2, T3, T4>(object key) {
            if (key == null) {
                key = string.Empty;
            }
            return callbacks4[key] as Action<T1, T2, T3, T4>;
        }

        public void Set<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value) {
            callbacks4[key] = value;
        }

        public void Add<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value) {
            Set(key, Get<T1, T2, T3, T4>(key) + value);
        }

        public void Run<T1, T2, T3, T4>(object key, T1 t1, T2 t2, T3 t3, T4 t4) {
            Action<T1, T2, T3, T4> action = Get<T1, T2, T3, T4>(key);
            if (action != null) {
                Delegate[] delegates = action.GetInvocationList();
                for (int i = 0; i < delegates.Length; i++) {
                    try {
                        (delegates[i] as Action<T1, T2, T3, T4>)(t1, t2, t3, t4);
                    } catch (Exception e) {
                        Debug.LogException(e);
                    }

                }
            }

        }

    }


}

// Stand-in for the device (UnityEngine AndroidJavaClass / AndroidJavaObject): the activity
// answers unityShowAd as an ad network would, on the next frame, by sending
// "<position>|0" to the named GameObject; unityIsEnabledAd says yes; events and vibration are
// printed. Any other Java class fails, as it does off Android.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        internal readonly Dictionary<string, string> map = new Dictionary<string, string>();

        internal AndroidJavaObject(string className, bool check)
        {
            if (check && className != "com.unity3d.player.UnityPlayer" && className != "com.tool.VibrationTool")
                throw new InvalidOperationException("AndroidJavaClass " + className + " is not available off Android");
            this.className = className;
        }

        public void Call(string method, params object[] args)
        {
            switch (method)
            {
                case "unityShowAd":
                    string position = (string)args[0], target = (string)args[1], callback = (string)args[2];
                    Console.WriteLine($"[device] ad shown: {position}");
                    NextFrame(() => EngineLoop.Live.FirstOrDefault(g => g.name == target)?.SendMessage(callback, position + "|0"));
                    break;
                case "unityLogEvent":
                    var value = args[1] is AndroidJavaObject m ? string.Join(",", m.map.Select(p => p.Key + "=" + p.Value)) : args[1];
                    Console.WriteLine($"[device] event {args[0]} {value}".TrimEnd());
                    break;
                case "put":
                    map[(string)args[0]] = (string)args[1];
                    break;
                default:
                    throw new InvalidOperationException($"{className}.{method} is not available off Android");
            }
        }

        public T Call<T>(string method, params object[] args)
        {
            if (method == "unityIsEnabledAd") return (T)(object)true;
            if (method == "unityLogEventMap") return (T)(object)new AndroidJavaObject("java.util.HashMap", false);
            throw new InvalidOperationException($"{className}.{method} is not available off Android");
        }

        static void NextFrame(Action action)
        {
            var owner = new GameObject("AdAnswer").AddComponent<MonoBehaviour>();
            owner.StartCoroutine(Answer(action, owner));
        }

        static System.Collections.IEnumerator Answer(Action action, MonoBehaviour owner)
        {
            yield return null;
            Object.Destroy(owner.gameObject);
            action();
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }

        public T GetStatic<T>(string field)
        {
            if (field == "currentActivity") return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity", false);
            throw new InvalidOperationException($"{className}.{field} is not available off Android");
        }

        public void CallStatic(string method, params object[] args)
        {
            if (className == "com.tool.VibrationTool" && method == "Vibrate")
                Console.WriteLine($"[device] vibrate {args[1]} ms");
            else throw new InvalidOperationException($"{className}.{method} is not available off Android");
        }
    }
}

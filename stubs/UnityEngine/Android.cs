// Stand-in for the Unity engine's Java bridge (UnityEngine.AndroidJavaClass, AndroidJavaObject,
// AndroidJavaRunnable): a plain device. Every call is recorded and printed; the few queries the game
// makes (installed packages, the external-storage folder, android_id) answer from Device, which the
// host or a test sets; anything else answers empty.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Device
    {
        public static readonly List<string> InstalledPackages = new List<string>();
        public static string ExternalStorage = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "alnezo-sdcard");
        public static string AndroidId = "";
        /// <summary>Every native call made, in order, as "Class.method(args)".</summary>
        public static readonly List<string> Calls = new List<string>();
    }

    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        internal readonly object value;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record(className, "<init>", args);
        }
        internal AndroidJavaObject(string className, object value, bool _) { this.className = className; this.value = value; }

        internal static void Record(string cls, string method, object[] args)
        {
            string call = cls + "." + method + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a is AndroidJavaObject o ? o.className : a is AndroidJavaRunnable ? "runnable" : Convert.ToString(a))) + ")";
            Device.Calls.Add(call);
            Console.WriteLine("[device] " + call);
        }

        public void Call(string methodName, params object[] args)
        {
            Record(className, methodName, args);
            foreach (var runnable in args.OfType<AndroidJavaRunnable>()) runnable();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(className, methodName, args);
            return Answer<T>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }
        public T Get<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }

        /// <summary>
        /// Answers by the shape of the query: an int argument on an object asks for its installed
        /// package list (or, on a list, for an item); an int result on a list is its size; a string
        /// field of a package is its name; Environment's storage folder is Device.ExternalStorage;
        /// android_id is Device.AndroidId. Anything else answers empty.
        /// </summary>
        T Answer<T>(string name, object[] args)
        {
            object result = null;
            var list = value as List<string>;
            if (typeof(T) == typeof(AndroidJavaObject) && args.Length == 1 && args[0] is int index)
                result = list != null
                    ? new AndroidJavaObject("android.content.pm.PackageInfo", list[index], true)
                    : new AndroidJavaObject("java.util.List", Device.InstalledPackages.ToList(), true);
            else if (typeof(T) == typeof(int) && list != null) result = list.Count;
            else if (typeof(T) == typeof(string) && value is string package) result = package;
            else if (typeof(T) == typeof(AndroidJavaObject) && className == "android.os.Environment")
                result = new AndroidJavaObject("java.io.File", Device.ExternalStorage, true);
            else if (args.Length > 1 && Convert.ToString(args[1]) == "android_id") result = Device.AndroidId;
            if (result is T t) return t;
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name, null, true);
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, null, true) { }
    }
}

// Stand-in for the Unity engine's scene events (UnityEngine.SceneManagement) and the empty
// UnityEngine.Networking and UnityEngine.iOS namespaces the scripts import.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseSceneLoaded(Scene scene) { sceneLoaded?.Invoke(scene, LoadSceneMode.Single); }
    }
}

namespace UnityEngine.Networking { internal static class NamespaceMarker { } }

namespace UnityEngine.iOS { internal static class NamespaceMarker { } }

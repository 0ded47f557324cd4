// Stand-in for Unity Ads (UnityEngine.Advertisements). The ad service is not rebuilt: Initialize
// makes a blank video ready on a later frame; a shown video prints one line and finishes on a later
// frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool ready;
        static Advertisement() { Engine.ResetHooks += () => { ready = false; isInitialized = false; }; }
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Engine.Later(() => ready = !string.IsNullOrEmpty(gameId));
        }

        public static bool IsReady() { return ready; }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!ready) { options?.resultCallback?.Invoke(ShowResult.Failed); return; }
            ready = false;
            Console.WriteLine("[ads] Unity video shown");
            Engine.Later(() =>
            {
                options?.resultCallback?.Invoke(ShowResult.Finished);
                Engine.Later(() => ready = true);
            });
        }
    }
}

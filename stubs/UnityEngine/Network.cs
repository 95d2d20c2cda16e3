// Stand-in for the media server and the device: WWW, AssetBundle, iPhoneUtils,
// iPhoneKeyboard. There is no network and no video here: a download answers at once with no error and a
// bundle with no art; a movie call is recorded and returns. The app-store genuineness check stays in force:
// it answers available and not genuine, and only a test's own call may set it genuine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public Object mainAsset { get { return null; } }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class WWW : IDisposable
    {
        /// <summary>
        /// Unity's WWW, unlike this one, finishes over later frames and can report an error.
        /// </summary>
        public bool isDone { get { return true; } }
        public string error { get { return null; } }
        public AssetBundle assetBundle { get; private set; }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            WWW www = new WWW();
            www.assetBundle = new AssetBundle();
            return www;
        }

        public void Dispose() { }
    }

    public enum iPhoneMovieControlMode { Full, Minimal, CancelOnTouch, Hidden }

    public static class iPhoneUtils
    {
        internal static bool genuine;
        internal static readonly List<string> moviesPlayed = new List<string>();

        public static bool isApplicationGenuineAvailable { get { return true; } }
        public static bool isApplicationGenuine { get { return genuine; } }

        public static void PlayMovieURL(string url, Color bgColor, iPhoneMovieControlMode controlMode)
        {
            Debug.Log("iPhoneUtils.PlayMovieURL: " + url);
            moviesPlayed.Add(url);
        }
    }

    public static class iPhoneKeyboard
    {
        public static bool hideInput;
        public static bool autorotateToPortrait;
        public static bool autorotateToPortraitUpsideDown;
        public static bool autorotateToLandscapeLeft;
        public static bool autorotateToLandscapeRight;
    }
}

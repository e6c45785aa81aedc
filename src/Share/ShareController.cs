/*
 * Shares text and a configured image through the Android share sheet. Init loads ConfigShare
 * before the first scene; Share then writes the texture as a PNG file in persistent storage, turns
 * that file into a content URI through the support-library FileProvider, and sends an ACTION_SEND
 * intent carrying the image, the text followed by the configured Url, and an empty subject. All of
 * the Java calls go through Unity's AndroidJava bridge.
 */
using System.IO;
using UnityEngine;

namespace Share
{
    public class ShareController
    {
        public const string PathResourcesConfig = "Share";
        private static ConfigShare _config;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Init()
        {
            _config = Resources.Load<ConfigShare>(PathResourcesConfig);
        }


        public static void Share(string text)
        {
            // Null text becomes empty, so the shared text is then just a newline and the Url.
            text = text ?? string.Empty;

            // EncodeToPNG needs a readable texture; the same file name is overwritten on every
            // call.
            var textureData = _config.Texture.EncodeToPNG();
            var texturePath = Path.Combine(Application.persistentDataPath, "ico.png");
            File.WriteAllBytes(texturePath, textureData);

            var subject = string.Empty;
            
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var intentClass = new AndroidJavaClass("android.content.Intent");
            var intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            // getUriForFile only works if the app manifest declares a FileProvider with this
            // authority, the package name plus ".provider", covering the persistent data folder.
            var authority = Application.identifier + ".provider";
            var fileProviderClass = new AndroidJavaClass("android.support.v4.content.FileProvider");
            var javaObject = new AndroidJavaObject("java.io.File", texturePath);
            var uriObject = fileProviderClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, authority, javaObject);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text + "\n" + _config.Url);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("setType", "image/*");
            // The chooser wraps the intent so the user picks the receiving app; its title is the
            // empty subject.
            var chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
            currentActivity.Call("startActivity", chooser);
        }
    }
}

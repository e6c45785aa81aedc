/*
 * Downloads in-house promotion content. Init creates a persistent object after the first scene
 * loads, and its Start runs Load, which queries a web service with the app identifier and language
 * and parses the plist reply. The reply fills static properties read by MoreGamesButton and the
 * ads code: a main image with its URL, an optional small banner, an optional interstitial image
 * and an optional interstitial interval. reloadDinamic reruns Load on the same object.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MoreGames
{
	class MoreGamesController : MonoBehaviour
	{

		/// <summary>
		/// Assigned in Start, not in Init; reloadDinamic uses it to host the coroutine.
		/// </summary>
		static GameObject go;
		public static bool IsLoaded { get; private set; }

		public static Sprite Sprite { get; private set; }
		public static string URL { get; private set; }

		public static Texture2D ourBanner {get;private set;}
		public static string ourBanerUrl {get;private set;}
		public static Sprite ourInterstitial {get;private set;}
		public static string ourinterstitialUrl {get;private set;}
		/// <summary>
		/// In seconds. Zero means no server value, and ConfigAds then uses its own interval.
		/// </summary>
		public static int delayBetweenInterstitial = 0;

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
		public static void Init()
		{
			var go = new GameObject(nameof(MoreGamesController));
			DontDestroyOnLoad(go);
			go.AddComponent<MoreGamesController>();
		}

		void Start()
		{
			go = this.gameObject;
			StartCoroutine(Load());
		}
		public static void reloadDinamic()
		{
			go.GetComponent<MonoBehaviour>().StartCoroutine(Load());
		}
		private static IEnumerator Load()
		{
			string platform = "android";

			string lang = "eng";
			// Russian, Belarusian and Ukrainian system languages request ru content; every other
			// language requests eng.
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Russian:
				case SystemLanguage.Belarusian:
				case SystemLanguage.Ukrainian:
					lang = "ru";
					break;
			}
			string url = $"https://api.solvalio-games.com/smartBanner/?game={ Application.identifier}&os={platform}&type=multiple&lang={lang}";

			var www = new WWW(url);
			yield return www;

			// An empty reply or the literal no stops here and leaves IsLoaded unchanged, so
			// buttons still waiting keep their image hidden.
			if (string.IsNullOrEmpty(www.text) || www.text == "no") yield break;


			var doc = new PlistDocument();
			doc.ReadFromString(www.text);

            if (doc.root.values.ContainsKey("ImageInterstitialFrequency"))
            {
				Debug.LogError("count:" + doc.root.values["ImageInterstitialFrequency"].AsInteger());
				// The server sends minutes: a value of 5 becomes 300 seconds.
				delayBetweenInterstitial = doc.root.values["ImageInterstitialFrequency"].AsInteger()*60;
            }
			// The image value is base64 image data; LoadImage decodes it and resizes the 0x0
			// texture to the image's size.
			var bytes = System.Convert.FromBase64String(doc.root.values["image"].AsString());
			var texture = new Texture2D(0, 0);
			texture.LoadImage(bytes);
			Sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			URL = doc.root.values["actionUrl"].AsString();

			if (doc.root.values.ContainsKey("imageSmall"))
			{
				bytes = System.Convert.FromBase64String(doc.root.values["imageSmall"].AsString());
				texture = new Texture2D(0, 0, TextureFormat.RGBA32, false);
				texture.LoadImage(bytes);
				ourBanner = texture;
				if(doc.root.values.ContainsKey("actionUrlSmall"))
				ourBanerUrl = doc.root.values["actionUrlSmall"].AsString();
			}

			if (doc.root.values.ContainsKey("imageInterstitial"))
			{
				bytes = System.Convert.FromBase64String(doc.root.values["imageInterstitial"].AsString());
				texture = new Texture2D(0, 0, TextureFormat.RGBA32, false);
				texture.LoadImage(bytes);
				ourInterstitial = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				if(doc.root.values.ContainsKey("actionUrlInterstitial"))
				ourinterstitialUrl = doc.root.values["actionUrlInterstitial"].AsString();
			}
			// Set last, so readers see every property filled before IsLoaded turns true.
			IsLoaded = true;
		}
	}
}

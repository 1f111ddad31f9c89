using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Language
{
	/// <summary>
	/// The current language, and the Localize components and texts that follow it.
	/// </summary>
	public class LanguageService
	{
		private static LanguageService instance;

		public LanguageInfo   Language;
		public List<Localize> LocalizeList = new List<Localize> ();

		public static LanguageService Instance
		{
			get {
				if (instance == null) {
					instance = new LanguageService ();
				}
				return instance;
			}
		}

		/// <summary>
		/// A language chosen in the settings wins; at the first start the device's is taken.
		/// </summary>
		private LanguageService ()
		{
			var name = PlayerPrefs.GetString ("CurrentLang", "");
			Language = new LanguageInfo (name != "" ? name : LanguageManager.GetDeviceLanguage ());
		}

		public void RefreshText ()
		{
			// Components of scenes that are gone are dropped.
			LocalizeList.RemoveAll (localize => localize == null);
			foreach (var localize in LocalizeList) {
				localize.RefreshState ();
			}
		}

		public void RefreshFont ()
		{
			var font = Language.Name == "Chinese" ? MainManager.Instance.cntFont : MainManager.Instance.SkyLanternFont;
			foreach (var text in Object.FindObjectsOfType<Text> ()) {
				text.font = font;
			}
		}
	}
}

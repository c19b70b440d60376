/*
 * Holds localized strings with one field per language and resolves a text key to the string for
 * the user's LanguageSetting. GetByKey uses the first record whose key matches. It returns the key
 * itself when no record matches, when the language code is not one of the switch cases, or when
 * the chosen field is null or empty, so missing text shows as its key instead of failing.
 */
using System.Collections.Generic;

namespace MasterData
{
	public class TextResourceData : DataBase
	{
		public readonly string key;
		public readonly string jp;
		public readonly string en;
		public readonly string zh_tw;
		public readonly string zh_cn;
		public readonly string es;
		public readonly string fr;
		public readonly string ru;
		public readonly string de;
		public readonly string ko;
		public readonly string pt;
		public readonly string th;
		public readonly string ar;
	}

	public class TextResources : ManagerBase<TextResources, TextResourceData>
	{
		public TextResources() : base("text_resources")
		{ }

		static Dictionary<string, int> dic;

		public static string GetByKey(string key)
		{
			var datas = ToArray();
			// The language is read on every call, so a change to LanguageSetting applies to the
			// next lookup.
			var languageKey = Singleton<GameSystem>.Instance.GetUserData().LanguageSetting;

			for (int i = 0; i < datas.Length; ++i)
			{
				if (datas[i].key == key)
				{
					string str = string.Empty;
					switch (languageKey)
					{
						case "en":
							str = datas[i].en;
							break;
						case "jp":
							str = datas[i].jp;
							break;
						case "es":
							str = datas[i].es;
							break;
						case "zh_cn":
							str = datas[i].zh_cn;
							break;
						case "zh_tw":
							str = datas[i].zh_tw;
							break;
						case "fr":
							str = datas[i].fr;
							break;
						case "ru":
							str = datas[i].ru;
							break;
						case "de":
							str = datas[i].de;
							break;
						case "ko":
							str = datas[i].ko;
							break;
						case "pt":
							str = datas[i].pt;
							break;
						case "th":
							str = datas[i].th;
							break;
						case "ar":
							str = datas[i].ar;
							break;
					}

					if (string.IsNullOrEmpty(str))
					{
						return key;
					}

					return str;
				}
			}

			return key;
		}
	}
}

using UnityEngine;
using AlbeTec;

/// <summary>
/// Texts for AppSettings.Language from the Resources XML "Localization": body, then an element per
/// language holding an element per key. A missing key gives the key back.
/// </summary>
public static class Localizator
{
	static XMLNode table;

	public static string GetString(string key)
	{
		if (table == null)
		{
			TextAsset txt = Resources.Load("Localization") as TextAsset;
			table = new XMLParser().Parse(txt.text);
		}
		foreach (XMLNode body in (XMLNodeList)table["body"])
		{
			XMLNodeList languages = body[AppSettings.Language.ToString()] as XMLNodeList;
			if (languages == null)
				continue;
			foreach (XMLNode language in languages)
			{
				XMLNodeList texts = language[key] as XMLNodeList;
				if (texts != null)
					return ((XMLNode)texts[0])["_text"].ToString();
			}
		}
		return key;
	}
}

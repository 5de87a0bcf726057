/*
 * Loads build settings once, on first use of the class, from an XML text asset in Resources, and
 * exposes them as read-only static properties. The static constructor walks body, then Build, then
 * each setting node using FindNode and GetValue. It splits the semicolon-separated language list
 * and lets GetLanguage pick one entry against the device language. Screen size is captured at that
 * moment; with a banner on, the height is cut to 84%, which matches the 16% strip BannerSetup
 * reserves.
 */
using UnityEngine;
using System.Collections.Generic;
using AlbeTec;

public class AppSettings
{
    static bool banner;
    static string bundle;
    static float screenWidth;
    static float screenHeight;
    static SystemLanguage language = SystemLanguage.Unknown;
    static AppSettings()
    {


        string path = "AppSettings";
		TextAsset txt = Resources.Load(path) as TextAsset;
        XMLParser parser = new XMLParser();
        XMLNode hash = parser.Parse(txt.text);
        XMLNodeList body = (XMLNodeList)hash["body"];
        XMLNodeList _build = FindNode(body, "Build");
        XMLNodeList _banner = FindNode(_build, "Banner");
        banner = bool.Parse(GetValue(_banner, "Banner"));
        XMLNodeList _bundle = FindNode(_build, "BundleIdentifier");
        bundle = GetValue(_bundle, "BundleIdentifier");
        XMLNodeList _languages = FindNode(_build, "Language");
        string cut = GetValue(_languages, "Language");
        List<string> list = new List<string>();
        // Splits on semicolons: "English;French;" adds English and French, and the empty remainder
        // after the last semicolon is skipped by the length check below.
        while (cut.IndexOf(";") > 0)
        {
            int index = cut.IndexOf(";");
            list.Add(cut.Substring(0, index));
            cut = cut.Substring(index + 1);
        }
        if (cut.Length > 0)
        {
            list.Add(cut);
        }
        language = GetLanguage(list);
        screenWidth = Screen.width;
        // With a banner, a screen height of 1920 pixels becomes 1612.8.
        screenHeight = banner ? Screen.height * 0.84f : Screen.height;
    }
    public static bool Banner { get { return banner; } }
    public static string Bundle { get { return bundle; } }
    public static float ScreenWidth { get { return screenWidth; } }
    public static float ScreenHeight { get { return screenHeight; } }
    public static SystemLanguage Language { get { return language; } }

    
    static XMLNodeList FindNode(XMLNodeList source, object key)
    {
        try
        {
            XMLNodeList res = null;
            foreach (XMLNode item in source)
            {
                if (item.ContainsKey(key))
                {
                    // Every item is checked, so when several items contain the key the last one
                    // wins; the result is null if none does.
                    res = (XMLNodeList)item[key];
                }
            }
            return res;
        }
        catch (System.Exception ex)
        {
            Debug.Log("FindNode: " + ex.Message);
            return null;
        }
    }

    static string GetValue(XMLNodeList source, object key)
    {
        try
        {
            string res = string.Empty;
            foreach (XMLNode item in source)
            {
                // Matches each node's _name against the key and returns its _text; no match gives
                // an empty string, and an exception gives null.
                if (item["_name"].ToString() == key.ToString())
                {
                    res = item["_text"].ToString();
                }
            }
            return res;
        }
        catch (System.Exception ex)
        {
            Debug.Log("FindNode: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Returns the listed language that equals Application.systemLanguage, otherwise the first
    /// listed one, otherwise English for an empty list; each entry must be an exact SystemLanguage
    /// member name, or Enum.Parse throws.
    /// </summary>
    static SystemLanguage GetLanguage(List<string> langs)
    {
        SystemLanguage sl = SystemLanguage.Unknown;
        foreach (string item in langs)
        {
            SystemLanguage l = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), item);
            if (Application.systemLanguage == l)
            {
                sl = l;
            }
        }
        if (sl != SystemLanguage.Unknown)
        {
            return sl;
        }
        if (langs.Count > 0)
        {
            return (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), langs[0]);
        }
        return SystemLanguage.English;
    }
}

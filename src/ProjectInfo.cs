/*
 * Reads the project and build descriptions from two JSON files in StreamingAssets when the class
 * is first touched. Two-letter language codes in both files are mapped to SystemLanguage values
 * through LanguageKeyCompare, so a code missing from that table makes the dictionary lookup throw.
 * The project file gets its orientation field set from the current screen. It is then written back
 * through WriteJSONToFile, which indents SimpleJSON's one-line output.
 */
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;

public static class ProjectInfo
{
    /// <summary>
    /// One entry of build_params; ToString lists its fields one per line, with the languages
    /// indented by a tab.
    /// </summary>
    public struct Build
    {
        private string bundle;
        private string innerID;
        private string platform;
        private string payment;
        private bool unlock;
        public Build(string bun, string inID, string plat, JSONArray languages, string paym, bool unl) : this()
        {

            bundle = bun;
            innerID = inID;
            platform = plat;
            BuildLanguages = new SystemLanguage[languages.Count];
            for (int i = 0; i < languages.Count; i++)
            {
                BuildLanguages[i] = LanguageKeyCompare[languages[i]];
            }
            payment = paym;
            unlock = unl;
        }

        private SystemLanguage[] BuildLanguages { get; set; }
        public string ToString()
        {
            string res = bundle + '\n' + innerID + '\n' + platform + '\n' + "Languages:\n";
            foreach (SystemLanguage lang in BuildLanguages)
            {
                res += '\t' + lang.ToString() + '\n';
            }
            res += payment + '\n' + unlock.ToString();
            return res;
        }
    }

    /// <summary>
    /// This is a static field initializer, so the table is filled before the static constructor
    /// body below uses it.
    /// </summary>
    static Dictionary<string, SystemLanguage> LanguageKeyCompare = new Dictionary<string, SystemLanguage>
    {
        {"EN", SystemLanguage.English},
        {"CN", SystemLanguage.Chinese},
        {"JP", SystemLanguage.Japanese},
        {"KO", SystemLanguage.Korean},
        {"FR", SystemLanguage.French},
        {"DE", SystemLanguage.German},
        {"IT", SystemLanguage.Italian},
        {"RU", SystemLanguage.Russian},
        {"PT", SystemLanguage.Portuguese},
        {"ES", SystemLanguage.Spanish},
    };
    public static SystemLanguage[] AvailableLanguages { get; set; }
    public static string BannerPositionX { get; set; }
    public static string BannerPositionY { get; set; }
    public static Build[] Builds;
    static ProjectInfo()
    {

        string text = File.ReadAllText(Application.streamingAssetsPath + "/am_project.txt");

        JSONNode node = JSON.Parse(text);
        JSONArray _langs = node["project_info"]["available_languages"].AsArray;
        AvailableLanguages = new SystemLanguage[_langs.Count];
        for (int i = 0; i < _langs.Count; i++)
        {
            AvailableLanguages[i] = LanguageKeyCompare[_langs[i]];
        }
        // Either landscape side counts as landscape; the result is written back to the file at the
        // end.
        node["project_info"]["orientation"] = Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight ? "landscape" : "portrait";

        text = File.ReadAllText(Application.streamingAssetsPath + "/am_builds.txt");

        JSONNode buildNode = JSON.Parse(text);
        JSONArray _node = buildNode["build_params"].AsArray;
        Builds = new Build[_node.Count];
        for (int i = 0; i < Builds.Length; i++)
        {
            JSONNode n = _node[i];
            // Keys are read as they stand in am_builds.txt, innedID included; language must be an
            // array of codes known to LanguageKeyCompare.
            Builds[i] = new Build(n["bundle"], n["innedID"], n["platform"], n["language"].AsArray, n["payment"], n["unlock"].AsBool);
        }

        WriteJSONToFile(Application.streamingAssetsPath + "/am_project.txt", node);
    }
    /// <summary>
    /// Re-indents a compact JSON string character by character, one tab per nesting level, and
    /// overwrites the file with the result.
    /// </summary>
    static void WriteJSONToFile(string path, JSONNode ParsedJson)
    {
        string text = ParsedJson.ToString();
        bool inarray = false;
        int tabs = 0;
        StreamWriter sw = new StreamWriter(path, false);
        for (int i = 0; i < text.Length; i++)
        {
            // Each closing brace goes on its own line, one level shallower.
            if (text[i] == '}')
            {
                sw.Write('\n');
                tabs--;
                for (int j = 0; j < tabs; j++)
                {
                    sw.Write('\t');
                }
            }
            if (text[i] == ']')
            {
                if (!inarray)
                {
                    sw.Write('\n');
                    tabs--;
                    for (int j = 0; j < tabs; j++)
                    {
                        sw.Write('\t');
                    }
                }
                else
                {
                    // A flat array's closing bracket is written in place, and this clears the
                    // flag.
                    inarray = false;
                }
            }
            sw.Write(text[i]);
            if (text[i] == '{')
            {
                sw.Write('\n');
                tabs++;
                for (int j = 0; j < tabs; j++)
                {
                    sw.Write('\t');
                }
            }
            if (text[i] == '[')
            {
                // An array whose closing bracket comes before any brace holds no objects, so it
                // stays on one line with its commas unbroken; otherwise it is indented like an
                // object.
                if ((text.IndexOf(']', i) < text.IndexOfAny(new char[] { '{', '}' }, i)))
                {
                    inarray = true;
                }
                else
                {
                    sw.Write('\n');
                    tabs++;
                    for (int j = 0; j < tabs; j++)
                    {
                        sw.Write('\t');
                    }
                }
            }
            // A comma with a quote two characters later starts a new key, so a line break and
            // indentation are written, and i++ skips the character between them.
            if (text[i] == ',' && text[i + 2] == '\"' && !inarray)
            {
                sw.Write('\n');
                for (int j = 0; j < tabs; j++)
                {
                    sw.Write('\t');
                }
                i++;
            }
        }
        sw.Flush();
        sw.Close();
    }
}

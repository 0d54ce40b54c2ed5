/*
 * Global singleton that loads a CSV string table from streaming assets on awake and answers
 * lookups by id. LoadingLocalization reads the file line by line, takes the text before the first
 * comma as the id with "@" removed, unquotes the value, and turns "<br>", "<gradient>" and
 * "<colorN>" markup into newlines and "^N" codes. Lookups made before the coroutine finishes, and
 * lookups of unknown ids, return the id itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class LocalizationManager : wqGlobalSingletonBehaviour<LocalizationManager>
    {
        /// <summary>
        /// Only read by GetLocale; nothing in this class changes it from "en".
        /// </summary>
        static string currentLocale="en";
        public string localizationFilesPath = "Localization_{0}/string_table.csv";
        public string localizationRootDirectory = "/Localization_{0}";
        Dictionary<string, string> localization = new Dictionary<string, string>();

        public static string GetLocalizedString(string id)
        {
            // An unknown id is returned unchanged, so a missing entry shows its key as text.
            if (LocalizationManager.Instance.localization.ContainsKey(id))
            {
                return LocalizationManager.Instance.localization[id];
            }
            return id;
        }


        public override void DoAwake()
        {
            LoadLocalization();
        }

        public static string GetLocale()
        {
            return currentLocale;
        }

        public void LoadLocalization()
        {
            // Overwrites the field with a fixed path before each load, so any value set on it
            // earlier is not used.
            localizationFilesPath = "Localization/string_table.csv";
            StartCoroutine(LoadingLocalization());
        }
        IEnumerator LoadingLocalization()
        {
            // Emptied first so that a reload replaces every entry instead of adding to them.
            localization.Clear();
            string id = "";
            string txt = "";
            int pos = 0;
            string path = Path.Combine(Application.streamingAssetsPath, localizationFilesPath);
            string csv = "";
            Debug.Log(path);
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!path.Contains("://"))
                {
                    path = "file://" + path;
                }
                WWW www = new WWW(path);
                yield return www;
                csv = www.text;
            }
            else
            {
                // If reading fails, it falls back to the fixed Localization/string_table.csv path;
                // a second failure throws out of the coroutine.
                try
                {
                    csv = System.IO.File.ReadAllText(path);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e);
                    csv =
                        System.IO.File.ReadAllText(
                            Path.Combine(Application.streamingAssetsPath, "Localization/string_table.csv"));
                }
            }
            // Each pass cuts one line off the front of csv, so the loop ends when all text is used
            // up.
            while (csv.Length > 0)
            {
                pos = csv.IndexOf("\n");
                if (pos != -1)
                {
                    txt = csv.Substring(0, pos);
                    csv = csv.Remove(0, pos + 1);
                }
                else
                {
                    txt = csv;
                    // Remove(0) leaves an empty string, which ends the loop after this last line.
                    csv = csv.Remove(0);
                }
                pos = txt.IndexOf(",");
                // Lines with no comma, or with a comma at the start, are skipped.
                if ((pos != -1) && (pos != 0))
                {
                    id = txt.Substring(0, pos);
                    id = id.Replace("@", string.Empty);
                    txt = txt.Remove(0, pos + 1);
                    // Drops the first carriage return so CRLF files parse like LF files.
                    pos = txt.IndexOf("\r");
                    if (pos != -1)
                    {
                        txt = txt.Remove(pos, 1);
                    }
                    // Drops everything up to and including the first quote, plus the last
                    // character; for example the value "Hello, ""Bob""" becomes Hello, ""Bob"",
                    // and the next line turns that into Hello, "Bob".
                    pos = txt.IndexOf("\"");
                    if (pos != -1)
                    {
                        txt = txt.Remove(0, pos + 1);
                        txt = txt.Remove(txt.Length - 1);
                    }


                    txt = txt.Replace("\"\"", "\"");
                    txt = txt.Replace("<br>", "\n");
                    // A value that starts with "@" but does not end with it runs over several
                    // lines: the rest of the file up to the next "@" is appended after a newline
                    // and used up, then every "@" is removed.
                    if (txt.StartsWith("@"))
                    {
                        if (txt.EndsWith("@"))
                        {
                            txt = txt.Replace("@", string.Empty);
                        }
                        else
                        {
                            pos = csv.IndexOf("@");
                            if (pos != -1)
                            {
                                txt = txt + "\n" + csv.Substring(0, pos);
                                csv = csv.Remove(0, pos + 1);
                            }
                            txt = txt.Replace("@", string.Empty);
                        }
                    }

                    // The 10-character tag is removed and the lines are counted; the first colour
                    // index is the line count, or 4 when there are more than two lines, and then
                    // rises by one per line. For example, "A\nB" becomes "^2A\n^3B", and three
                    // lines get ^4, ^5 and ^6.
                    int count = 0;
                    string gradientSearch = txt;
                    pos = txt.IndexOf("<gradient>");
                    if (pos != -1)
                    {
                        count = 1;
                        txt = txt.Remove(pos, 10);
                        gradientSearch = txt;
                        while ((pos = gradientSearch.IndexOf("\n")) != -1)
                        {
                            count++;
                            gradientSearch = gradientSearch.Remove(0, pos + 1);
                        }
                        int colorIndex = count;
                        if (count > 2)
                        {
                            colorIndex = 4;
                        }
                        gradientSearch = txt;
                        txt = "";
                        while ((pos = gradientSearch.IndexOf("\n")) != -1)
                        {
                            txt = txt + "^" + colorIndex.ToString();
                            txt += gradientSearch.Substring(0, pos + 1);
                            gradientSearch = gradientSearch.Remove(0, pos + 1);
                            colorIndex++;
                        }
                        txt = txt + "^" + colorIndex.ToString() + gradientSearch;
                    }

                    // Fixed colour tags 0 to 8 become the same "^" digit codes.
                    txt = txt.Replace("<color0>", "^0");
                    txt = txt.Replace("<color1>", "^1");
                    txt = txt.Replace("<color2>", "^2");
                    txt = txt.Replace("<color3>", "^3");
                    txt = txt.Replace("<color4>", "^4");
                    txt = txt.Replace("<color5>", "^5");
                    txt = txt.Replace("<color6>", "^6");
                    txt = txt.Replace("<color7>", "^7");
                    txt = txt.Replace("<color8>", "^8");
                    // The first occurrence of an id wins; later duplicates are logged and dropped.
                    if (!localization.ContainsKey(id))
                    {
                        localization.Add(id, txt);
                    }
                    else
                    {
                        Debug.LogWarning("Localization have duplicate key: " + id);
                    }
                }
            }
        }
    }
}

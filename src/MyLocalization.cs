/*
 * Lazily builds, on first access to ins, one lookup table per language column from the rows
 * returned by ExtDataParser.GetLanguage, keyed by column index. Translate then looks up an id in
 * the table for LocalizationManager's current language id. Any miss returns the id itself: an id
 * of -1, no content, an unknown language or an unknown key. The last two of these are also logged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class MyLocalization{

    private const string csvdata_dir = "Assets/Resources/csv/";
    public static TranslationData  _translationData;


    private static MyLocalization instance = null;
    public static MyLocalization ins
    {
        get
        {
            if (instance == null)
            {
                instance = new MyLocalization();
				LoadTranslations ();
            }
            return instance;
        }
    }

    public string Translate(string id) {
		int lang_index = LocalizationManager.Ins.GetCurrentLanguageId();
		if (lang_index == -1) {
			return id;
		}

		if (_translationData.content == null) {
			return id;
		}
		if (_translationData.content.ContainsKey (lang_index)) {
			Dictionary<string,string> dic = _translationData.content [lang_index];
			if (dic.ContainsKey (id)) {
				string result = _translationData.content [lang_index] [id];
				return result;
			} else {
				Debug.LogError ("not found key :" + id);
			}
		} else {
			Debug.LogError ("not found lang_index :" + lang_index);
		}
		return id;
    }


    static void LoadTranslations() {
		List<List<string>> lines = ExtDataParser.GetLanguage ();
		if (lines == null) {
			Debug.LogError ("csv is null..");
			return;
		}
		Dictionary<int,Dictionary<string,string>> content = new Dictionary<int, Dictionary<string, string>>();
		// Row 0 holds the column headings, so data rows start at 1. Each column from 1 onward
		// becomes one language's table keyed by that column index, with column 1 of each row used
		// as the key.
		for (int lang_index=1;lang_index<lines[0].Count;lang_index++) {    //the first line is the tags
			Dictionary<string,string> tempdic = new Dictionary<string, string> ();
			for (int i = 1; i < lines.Count; i++) {
				List<string> arr = null;
				string key = string.Empty;
				string value = string.Empty;
				// A short row or a duplicate key throws inside this block. The row is then logged
				// and skipped, so one bad line does not drop the whole language.
				try {
					arr = lines [i];
					key = arr [1].Replace ("\\n", "\n");
					value = arr [lang_index].Replace ("\\n", "\n");
					tempdic.Add (key,value);
				} catch (Exception e) {
                    Util.LogError(e.ToString());
					Util.LogError ("key:" + key);
					continue;
				}
			}
			content.Add (lang_index, tempdic);
		}
		_translationData.content = content;
    }
}

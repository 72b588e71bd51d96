/*
 * Loads a key-to-text table from the Resources text asset "Text/Dictionary" plus the saved
 * language code and answers lookups from it. Awake sets instance and calls RefreshDict, which
 * rebuilds the table and must run before GetFromDictionary is used.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dict : MonoBehaviour {

	private static Dictionary<string, string> dictionary;
	
	public static Dict instance;
	
	void Awake () {
		instance = this;
		RefreshDict();
	}

	public static void RefreshDict()
	{
		dictionary = new Dictionary<string, string>();
		string lang = "Text/Dictionary" + Saver.GetLang();
		TextAsset asset = Resources.Load(lang, typeof(TextAsset)) as TextAsset;
		string[] lines = asset.text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i];
			// Lines of two or fewer visible characters are skipped; others split at the first '>',
			// so later '>' characters stay in the value.
			if (line.Trim().Length > 2)
			{
				string[] split = line.Split(new char[] {'>'}, 2);
				string key = split[0].Trim();
				string value = split[1].Trim();
				
				// An opened but unclosed quote pulls in following lines, joined by newlines, until
				// one ends in a quote or the file ends: a>"one then two" gives one, newline, two.
				bool openQuotes = value[0] == '\"' && value[value.Length-1] != '\"';

				while(openQuotes)
				{
					i++;
					if(i < lines.Length)
					{
						string nextLine = lines[i].Trim();
						value += '\n' + nextLine;
						if(nextLine.Length > 0)
						{
							openQuotes = !(nextLine[nextLine.Length-1]=='\"');
						}
						else
						{
							openQuotes = true;
						}
					}
					else
					{
						openQuotes = false;
					}
				}

				// All quotes are stripped, and a repeated key makes Add throw.
				dictionary.Add(key,value.Replace("\"",string.Empty));
			}
		}
	}

	public static string GetFromDictionary(string key)
	{
		if (dictionary.ContainsKey(key))
		{
			return dictionary[key];
		}
		else
		{
			// Missing keys show a visible marker only in debug builds.
			return (Debug.isDebugBuild ? string.Format("Key missing: {0}.", key) : string.Empty);
		}
	}
}

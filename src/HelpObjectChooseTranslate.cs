/*
 * On every enable, shows pl and hides en when the saved language is "PL"; any other value, "EN"
 * included, shows en and hides pl.
 */
using UnityEngine;

public class HelpObjectChooseTranslate : MonoBehaviour {

	public GameObject pl;
	public GameObject en;
	 
	void OnEnable()
	{

		switch (Saver.GetLang())
        {
            case "PL":
                pl.SetActiveRecursively(true);
                en.SetActiveRecursively(false);
                break;
            case "EN":
                en.SetActiveRecursively(true);
                pl.SetActiveRecursively(false);
                break;
            default:
                en.SetActiveRecursively(true);
                pl.SetActiveRecursively(false);
                break;
        }
	}

}

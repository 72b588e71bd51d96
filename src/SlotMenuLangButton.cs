using UnityEngine;

/// <summary>
/// Checked state means Polish (Saver.lang 1); unchecked means English (-1).
/// </summary>
public class SlotMenuLangButton : CheckBoxButton {
	
	string lang;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		int mlang = Saver.lang;
		
		// Any value other than 1 shows as English.
		if(mlang == 1)
			state = true;
		else
			state = false;
		
		
		if(!state)
		{
			
			GetComponent<GUITexture>().texture = standard1;
		}
		else
		{
			GetComponent<GUITexture>().texture = standard2;
		}
	}
	public override void onClick(){
		
		base.onClick();
		
		// The state has already been toggled by base.onClick, so it reflects the new choice.
		if(state)
		{
			lang = "PL";
			Saver.lang = 1;
		}
		else
		{
			lang = "EN";
			Saver.lang = -1;
		}
		
		
		Saver.SetLang(lang);
		Dict.RefreshDict();
		// Texts read the dictionary as they start, so the scene is loaded again to show the new language.
		Application.LoadLevel(Application.loadedLevel);
	}
}

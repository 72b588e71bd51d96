/*
 * Registers itself as the static instance on Awake. At Start, shows the popup only in competitive
 * mode, while the help popup flag is off and the saved ask-popup flag is set.
 */
using UnityEngine;

public class CompetitiveAskPopup : MonoBehaviour {

	public static CompetitiveAskPopup instance;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () {
		
		if(!Saver.Instance.GetHelpPopup() && CompetitiveAction.competitiveMode){
			gameObject.SetActiveRecursively(
				Saver.Instance.GetCompetitiveAskPopup() && CompetitiveAction.competitiveMode
			);
		}
		else gameObject.SetActiveRecursively(false);
	}
}

/*
 * Runs a scripted tutorial as a chain of numbered phases. Each frame Update executes the branch
 * for the current phase, which sets the hint fingers and fades out every text before fading in
 * that phase's one. It calls nextStage when the phase's goal is met. Goals include holding a
 * touch, reaching speed, moving the camera past z thresholds and killing tutorial creatures.
 * nextStage spawns progressFX, plays this object's AudioSource, resets the shared timeCounter and
 * advances the phase; phase 2 waits for another script to call it, and phase 10 never ends.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	
	public GameObject progressFX;
	private int tutorialPhase = 0;
	public GameObject fingerA;
	public GameObject fingerB;
	public GameObject fingerC;
	public static Tutorial instance;
	private float timeCounter;
	private bool fliper;
	public Transform sp0;
	public GameObject spA;
	private bool spAKilled;
	public GameObject spB;
	private bool spBKilled;
	public GameObject spC;
	private bool spCKilled;
	public GameObject group2;
	public GameObject spA2;
	public GameObject spB2;
	public GameObject spC2;
	/// <summary>
	/// Indexed directly up to 13, so at least 14 entries are needed.
	/// </summary>
	public FadeInFadeOut[] texts;
	
	private bool onceTut = true;
	
	public int phase {
		get {
			return tutorialPhase;
		}
	}
	
	void  Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
		// zero tutorial phase
		if (tutorialPhase == 0) {
			GUIScript.instance.accel = 0;
			fingerA.SetActiveRecursively(false);
			fingerB.SetActiveRecursively(false);
			foreach(FadeInFadeOut fo in texts) fo.FadeOut();
			texts[0].FadeIn();
			int touches = Input.touchCount;
			// Touch or Fire1 time adds up across presses, and the timer is not reset on release,
			// so 5 seconds of total input advance the phase.
			if ((touches != 0) || (Input.GetButton("Fire1"))) {
				timeCounter+=Time.deltaTime;
			}
			if (timeCounter>5) {
				timeCounter = 0;
				nextStage();
			}
		} else if(tutorialPhase == 1) {
			GUIScript.instance.accel = 1;
			fingerA.SetActiveRecursively(false);
			fingerB.SetActiveRecursively(false);
			fingerC.SetActiveRecursively(false);
			foreach(FadeInFadeOut fo in texts) fo.FadeOut();
			texts[12].FadeIn();
			// Time spent above speed 1 likewise accumulates to 5 seconds.
			if (Character.instance.speed>1) {
				timeCounter+=Time.deltaTime;
			}
			if (timeCounter>5) {
				timeCounter = 0;
				foreach(FadeInFadeOut fo in texts) fo.FadeOut();
				texts[13].FadeIn();
				nextStage();
			}
		} else if (tutorialPhase == 2) {
			timeCounter+=Time.deltaTime;
			// The timer resets, so the pause is set again every 3 seconds for as long as the phase
			// stays 2.
			if (timeCounter>3) {
				timeCounter = 0;
				// Phase 2 pauses the game for TutorialNew's choice of controls; its Accept calls nextStage.
				GUIScript.instance.isPaused = true;
			}
		} else if(tutorialPhase == 3) {
			fingerA.SetActiveRecursively(false);
			fingerB.SetActiveRecursively(false);
			fingerC.SetActiveRecursively(false);			
			foreach(FadeInFadeOut fo in texts) fo.FadeOut();
			// Text 1 shows while the player is more than 10 units from sp0, and text 2 once
			// closer; with no sp0, no text shows.
			if(sp0){	
				float dist = (Character.instance.transform.position-sp0.position).magnitude;
				if(dist>10){
					texts[1].FadeIn();
				}else{
					texts[2].FadeIn();
				}								
			}
			// Chain element 0 must carry a Head; the first red score ends the phase.
			if (Character.instance.chain.chainElements[0].GetComponent<Head>().redScore>0) {
				nextStage();
			}
		} else if (tutorialPhase == 4) {
			// Phases 4, 5 and 6 set tutorialDesiredLevel to 2, 1 and 3 respectively.
			if(LevelInformation.instance){
				LevelInformation.instance.tutorialDesiredLevel = 2;
			}
			fingerA.SetActiveRecursively(true);
			fingerB.SetActiveRecursively(true);
			fingerC.SetActiveRecursively(false);
			foreach(FadeInFadeOut fo in texts) fo.FadeOut();
			texts[3].FadeIn();
			// For about one second the fingers move diagonally in opposite directions at 2 units
			// per second; then fliper flips and they move back, so they pinch in and out
			// repeatedly.
			if (timeCounter<1) {
				timeCounter+=Time.deltaTime;
				if (!fliper) {
					fingerA.transform.Translate(2*Time.deltaTime,2*Time.deltaTime,0);
					fingerB.transform.Translate((-2)*Time.deltaTime,(-2)*Time.deltaTime,0);
				} else {
					fingerA.transform.Translate((-2)*Time.deltaTime,(-2)*Time.deltaTime,0);
					fingerB.transform.Translate(2*Time.deltaTime,2*Time.deltaTime,0);
				}
			}else if(timeCounter>1){
				fliper = !fliper;
				timeCounter = 0;				
			}
			// Advances once the camera z rises above -5; phase 5 waits for it to fall below -5 and
			// phase 6 for it to rise above 5.
			if (Camera.main.transform.position.z>-5) {	
				fliper = false;				
				timeCounter = 0;	
				nextStage();
				
			}
		} else if(tutorialPhase == 5) {
			if(LevelInformation.instance){
				LevelInformation.instance.tutorialDesiredLevel = 1;
			}
			fingerA.SetActiveRecursively(true);
			fingerB.SetActiveRecursively(true);
			fingerC.SetActiveRecursively(false);
			foreach(FadeInFadeOut fo in texts) fo.FadeOut();
			texts[4].FadeIn();
			if (timeCounter<1) {
				timeCounter+=Time.deltaTime;
				if (!fliper) {
					fingerA.transform.Translate(2*Time.deltaTime,2*Time.deltaTime,0);
					fingerB.transform.Translate((-2)*Time.deltaTime,(-2)*Time.deltaTime,0);
				} else {
					fingerA.transform.Translate((-2)*Time.deltaTime,(-2)*Time.deltaTime,0);
					fingerB.transform.Translate(2*Time.deltaTime,2*Time.deltaTime,0);
				}
			}else if(timeCounter>1){
				fliper = !fliper;
				timeCounter = 0;				
			}
			if (Camera.main.transform.position.z<-5) {	
				fliper = false;				
				timeCounter = 0;	
				nextStage();
				
			}
		} else if(tutorialPhase == 6) {
			if(LevelInformation.instance){
				LevelInformation.instance.tutorialDesiredLevel = 3;
			}
			fingerA.SetActiveRecursively(true);
			fingerB.SetActiveRecursively(true);
			fingerC.SetActiveRecursively(false);
			foreach(FadeInFadeOut fo in texts) fo.FadeOut();
			texts[5].FadeIn();
			if (timeCounter<1) {
				timeCounter+=Time.deltaTime;
				if (!fliper) {
					fingerA.transform.Translate(2*Time.deltaTime,2*Time.deltaTime,0);
					fingerB.transform.Translate((-2)*Time.deltaTime,(-2)*Time.deltaTime,0);
				} else {
					fingerA.transform.Translate((-2)*Time.deltaTime,(-2)*Time.deltaTime,0);
					fingerB.transform.Translate(2*Time.deltaTime,2*Time.deltaTime,0);
				}
			}else if(timeCounter>1){
				fliper = !fliper;
				timeCounter = 0;				
			}
			if (Camera.main.transform.position.z>5) {	
				fliper = false;				
				timeCounter = 0;	
				nextStage();
				
			}
		} else if(tutorialPhase == 7) {
			fingerA.SetActiveRecursively(false);
			fingerB.SetActiveRecursively(false);
			fingerC.SetActiveRecursively(false);
			foreach(FadeInFadeOut fo in texts) fo.FadeOut();
			// Text 10 shows while all three creatures live and the player is over 10 units from
			// spA; otherwise text 6.
			if(spA && spB && spC){	
				float dist = (Character.instance.transform.position-spA.transform.position).magnitude;
				if(dist>10){
					texts[10].FadeIn();
				}else{
					texts[6].FadeIn();
				}
			}else{
				texts[6].FadeIn();
			}
			// Each death is handled once through its flag. Every surviving creature gets 1 added
			// to its own colour counter (redS on spA, blueS on spB, greenS on spC), so the last
			// survivor can get 2. Each must carry SpecieSmall.
			if((spA==null) && (spAKilled == false)){
				spAKilled = true;
				if(spB){
					spB.GetComponent<SpecieSmall>().blueS +=1;
				}
				if(spC){
					spC.GetComponent<SpecieSmall>().greenS +=1;
				}
			}
			if((spB==null)&& (spBKilled == false) ){
				spBKilled = true;
				if(spA){
					spA.GetComponent<SpecieSmall>().redS+=1;				
				}
				if(spC){
					spC.GetComponent<SpecieSmall>().greenS +=1;	
				}
			}
			if((spC==null) && (spCKilled == false)){
				spCKilled = true;
				if(spA){
					spA.GetComponent<SpecieSmall>().redS+=1;				
				}
				if(spB){
					spB.GetComponent<SpecieSmall>().blueS +=1;
				}
			}
			// When all three are gone, the second group is switched on for the next phase.
			if ((spA==null) && (spB==null) && (spC==null)) {
			timeCounter = 0;
			group2.SetActiveRecursively(true);
			nextStage();
			}
		} else if (tutorialPhase == 8) {
			foreach(FadeInFadeOut fo in texts) fo.FadeOut();
			if(spA2){
				float dist = (Character.instance.transform.position-spA2.transform.position).magnitude;
				if(dist>10){
					texts[11].FadeIn();
				}else{
					texts[9].FadeIn();			
				}
			}
			// As soon as any of the second group is gone, the others are killed through Kill(),
			// which counts as a player kill, and the phase advances.
			if (spA2==null) {
			 	if (spB2) spB2.GetComponent<SpecieSmall>().Kill();
				if (spC2) spC2.GetComponent<SpecieSmall>().Kill();
				nextStage();
			}else if (spB2==null) {
				if (spA2) spA2.GetComponent<SpecieSmall>().Kill();
				if (spC2) spC2.GetComponent<SpecieSmall>().Kill();
				nextStage();
			} else if (spC2==null) {
				if (spA2) spA2.GetComponent<SpecieSmall>().Kill();
				if (spB2) spB2.GetComponent<SpecieSmall>().Kill();
				nextStage();
			}
		} else if (tutorialPhase == 9) {
			foreach(FadeInFadeOut fo in texts) fo.FadeOut();
			texts[7].FadeIn();
			// After 20 seconds the tutorial moves to phase 10, which only shows text 8.
			timeCounter+=Time.deltaTime;
			if	(timeCounter>20f){
				nextStage();
			}
			
			// achivment for tutorial
			if(onceTut)
			{
				// onceTut limits the achievement and the LevelComplete call to the first frame of
				// phase 9.
				AchievementsForGC.instance.reportLocalAchive (AchievementID.Tutorial);
				Head.instance.completedLevel.LevelComplete(0, true);
				onceTut = false;

			}
				
			
		} else if (tutorialPhase == 10) {
		foreach(FadeInFadeOut fo in texts) fo.FadeOut();
		texts[8].FadeIn();		
		}
		
	}
	
	/// <summary>
	/// Requires an AudioSource on this object; resetting timeCounter gives each phase a fresh
	/// timer.
	/// </summary>
	public void nextStage() {
		Instantiate(progressFX, transform.position, Quaternion.identity);
		timeCounter = 0;
		GetComponent<AudioSource>().Play();
		tutorialPhase++;
	}
}

/*
 * At Start, fills the stat labels from the gene string and level saved in Saver, and does nothing
 * if no Saver instance exists. It counts the 'r', 'g' and 'b' characters and clamps the counts and
 * the level to at most 60 (the level also to at least 0). Each is shown as a percentage of 60, a
 * stage comes from bands of the raw level, and a skill percentage is derived from each colour
 * count.
 */
using UnityEngine;

public class GeneHUD : MonoBehaviour {
	public TextMesh redScore;
	public TextMesh greenScore;
	public TextMesh blueScore;
	public TextMesh speed;
	public TextMesh deftness;
	public TextMesh eatingSpeed;
	public TextMesh acceleration;
	public TextMesh skillR;
	public TextMesh skillG;
	public TextMesh skillB;
	public TextMesh stage;

	private void Start() {
		Saver saver = Saver.Instance;
		if (saver == null) {
			return;
		}
		string gene = saver.GetGene();
		int level = saver.GetLevel();
		int redCount = 0;
		int greenCount = 0;
		int blueCount = 0;
		// Characters other than 'r', 'g' and 'b' are ignored.
		char[] geneChars = gene.ToCharArray();
		for (int i=0; i<gene.Length; i++) {
			if (geneChars[i]=='r') {
				redCount++;
				continue;
			}
			if (geneChars[i]=='g') {
				greenCount++;
				continue;
			}
			if (geneChars[i]=='b') {
				blueCount++;
			}
		}
		int clampedLevel = level;
		if (clampedLevel < 0) {
			clampedLevel = 0;
		}
		if (clampedLevel > 60) {
			clampedLevel = 60;
		}
		int clampedRed = redCount;
		if (clampedRed > 60) {
			clampedRed = 60;
		}
		int clampedGreen = greenCount;
		if (clampedGreen > 60) {
			clampedGreen = 60;
		}
		int clampedBlue = blueCount;
		if (clampedBlue > 60) {
			clampedBlue = 60;
		}
		// Each score shows the sum of the two totals Saver reports for that colour.
		redScore.text = "= "+(saver.GetRed()+saver.GetGlobalRed());
		greenScore.text = "= "+(saver.GetGreen()+saver.GetGlobalGreen());
		blueScore.text = "= "+(saver.GetBlue()+saver.GetGlobalBlue());
		// For example, level 30 gives 30/60*100 = 50, so "Speed = 50%". A red count of 10 gives
		// 16.67, which rounds to "Acceleration = 17%".
		speed.text = "Speed = "+(int)Mathf.Round(clampedLevel/60f*100f)+"%";
		acceleration.text = "Acceleration = "+(int)Mathf.Round(clampedRed/60f*100f)+"%";
		deftness.text = "Deftness = "+(int)Mathf.Round(clampedBlue/60f*100f)+"%";
		eatingSpeed.text = "Eating Speed = "+(int)Mathf.Round(clampedGreen/60f*100f)+"%";
		// Uses the raw level. Only -1 gives Stage 0, any other value below 20 (including other
		// negatives) gives Stage 1, and 60 or more gives Stage 4.
		if (level==-1) {
			stage.text = "Stage: 0";
		}
		else if (level < 20) {
			stage.text = "Stage: 1";
		}
		else if (level < 40) {
			stage.text = "Stage: 2";
		}
		else if (level < 60) {
			stage.text = "Stage: 3";
		}
		else {
			stage.text = "Stage: 4";
		}
		// The first four of a colour count for nothing and each further one adds 5%. So 4 gives
		// 0%, 10 gives 30%, and 24 or more is capped at 100%.
		int redSkill = (clampedRed-4)*5;
		if (redSkill < 0) {
			redSkill = 0;
		}
		if (redSkill > 100) {
			redSkill = 100;
		}
		int greenSkill = (clampedGreen-4)*5;
		if (greenSkill < 0) {
			greenSkill = 0;
		}
		if (greenSkill > 100) {
			greenSkill = 100;
		}
		int blueSkill = (clampedBlue-4)*5;
		if (blueSkill < 0) {
			blueSkill = 0;
		}
		if (blueSkill > 100) {
			blueSkill = 100;
		}
		skillB.text = "Blue Skill = "+blueSkill+"%";
		skillR.text = "Red Skill = "+redSkill+"%";
		skillG.text = "Green Skill = "+greenSkill+"%";
	}
}

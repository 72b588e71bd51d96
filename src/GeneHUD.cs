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
		Saver instance = Saver.Instance;
		if (instance == null) {
			return;
		}
		string gene = instance.GetGene();
		int level = instance.GetLevel();
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		char[] array = gene.ToCharArray();
		// Counts 'r', 'g' and 'b' genes; any other character is ignored.
		for (int i=0; i<gene.Length; i++) {
			if (array[i]=='r') {
				num++;
				continue;
			}
			if (array[i]=='g') {
				num2++;
				continue;
			}
			if (array[i]=='b') {
				num3++;
			}
		}
		// Level and gene counts are clamped to 0-60 so the percentages stay within 0-100, e.g. 30
		// gives 50%.
		int num4 = level;
		if (num4 < 0) {
			num4 = 0;
		}
		if (num4 > 60) {
			num4 = 60;
		}
		int num5 = num;
		if (num5 > 60) {
			num5 = 60;
		}
		int num6 = num2;
		if (num6 > 60) {
			num6 = 60;
		}
		int num7 = num3;
		if (num7 > 60) {
			num7 = 60;
		}
		redScore.text = "= "+(instance.GetRed()+instance.GetGlobalRed());
		greenScore.text = "= "+(instance.GetGreen()+instance.GetGlobalGreen());
		blueScore.text = "= "+(instance.GetBlue()+instance.GetGlobalBlue());
		speed.text = "Speed = "+(int)Mathf.Round(num4/60f*100f)+"%";
		acceleration.text = "Acceleration = "+(int)Mathf.Round(num5/60f*100f)+"%";
		deftness.text = "Deftness = "+(int)Mathf.Round(num7/60f*100f)+"%";
		eatingSpeed.text = "Eating Speed = "+(int)Mathf.Round(num6/60f*100f)+"%";
		// Level -1 is shown as stage 0; stages then change at 20, 40 and 60.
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
		// Skill starts after 4 genes of a colour and rises 5% per gene, clamped to 0-100: 4 gives
		// 0%, 10 gives 30%, 24 or more gives 100%.
		int num8 = (num5-4)*5;
		if (num8 < 0) {
			num8 = 0;
		}
		if (num8 > 100) {
			num8 = 100;
		}
		int num9 = (num6-4)*5;
		if (num9 < 0) {
			num9 = 0;
		}
		if (num9 > 100) {
			num9 = 100;
		}
		int num10 = (num7-4)*5;
		if (num10 < 0) {
			num10 = 0;
		}
		if (num10 > 100) {
			num10 = 100;
		}
		skillB.text = "Blue Skill = "+num10+"%";
		skillR.text = "Red Skill = "+num8+"%";
		skillG.text = "Green Skill = "+num9+"%";
	}
}

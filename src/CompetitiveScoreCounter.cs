using UnityEngine;

// The race against the rival: eats of each side; LevelSpecieCounter ends the race (done), Continue lets the level go on (continueComp).
public class CompetitiveScoreCounter {
	public static int myScore;
	public static int aiScore;
	public static bool done;
	public static bool continueComp;
}

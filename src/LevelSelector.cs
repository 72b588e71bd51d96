/*
 * Holds an inspector-set array of hexagon buttons and has no logic of its own.
 */
using UnityEngine;

public class LevelSelector : MonoBehaviour {
	
	public HexagonButton[] hexButtons;

}

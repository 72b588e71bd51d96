using UnityEngine;

// Bought expansions; with no store nothing is bought, so the flag stays false.
public class DLCManager {
	public static DLCManager instance = new DLCManager();
	public bool dlcSparkleExpansion;
}

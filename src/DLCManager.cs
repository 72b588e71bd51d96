using UnityEngine;

// Bought expansions, as the platform's store says.
public class DLCManager {
	public static DLCManager instance = new DLCManager();
	public bool dlcSparkleExpansion { get { return Billing.Owns("expansion"); } }
}

using UnityEngine;

// A creature's place in its herd: it follows the member that joined before it (the first one leads).
public class HerdMember : MonoBehaviour {
	public HerdBehaviour herd;
	public HerdMember neighbour;

	void Start() {
		if (herd.animals.Count > 0)
			neighbour = herd.animals[herd.animals.Count - 1];
		herd.Add(this);
	}

	// Leaves the herd; whoever followed this member follows its neighbour instead.
	public void Kill() {
		herd.Remove(this);
		foreach (HerdMember member in herd.animals)
			if (member.neighbour == this)
				member.neighbour = neighbour;
	}
}

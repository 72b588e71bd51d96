using UnityEngine;

/// <summary>
/// Big belly ass.
/// </summary>
public class BigBellyAss : MonoBehaviour
{
	/// <summary>
	/// The radius.
	/// </summary>
	public float radius = 3;
}

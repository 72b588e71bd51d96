/*
 * Publishes its GameObject as a static reference on Awake; the last one to wake wins.
 */
using UnityEngine;

public class ZeroSpeciesMenuInstance : MonoBehaviour
{
	public static GameObject instance;

	void  Awake()
	{
		instance = gameObject;
	}
}

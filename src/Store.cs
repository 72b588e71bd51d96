/*
 * Singleton holding the store's rows; the last instance to wake becomes Store.instance.
 */
using UnityEngine;

public class Store:MonoBehaviour
{
	static Store _instance;
	public static Store instance { get { return _instance;}}
	
	public bool shown;
	public StorePosition[] positions;

	void  Awake()
	{
		_instance = this;
	}
}

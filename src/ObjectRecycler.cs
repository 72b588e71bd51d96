/*
 * Pools copies of one prefab. The constructors pre-create totalObjectAtStart inactive copies at
 * the origin with the given rotation, identity by default, and in the four-argument form under
 * parent. NextFree activates and returns the first inactive copy, or makes and keeps a new one
 * when all are active; freeObject only deactivates, so the object can be handed out again. Objects
 * are never removed from the list.
 */
using UnityEngine;
using System.Linq;

public class ObjectRecycler  {

    private System.Collections.Generic.List<GameObject> objectList;
    private GameObject objectToRecycle;
    private Transform parent;


    public ObjectRecycler(GameObject go, int totalObjectAtStart)
        : this(go, totalObjectAtStart, Quaternion.identity)
    {
    }

    public ObjectRecycler(GameObject go, int totalObjectAtStart, Quaternion quaternion)
    {
        objectList = new System.Collections.Generic.List<GameObject>(totalObjectAtStart);
        objectToRecycle = go;

        for (int i = 0; i < totalObjectAtStart; i++)
        {
            GameObject goI = (GameObject)Object.Instantiate(go, Vector3.zero, quaternion);
            goI.gameObject.SetActiveRecursively(false);
            objectList.Add(goI);
        }
    }

    public ObjectRecycler(GameObject go, int totalObjectAtStart, Quaternion quaternion, Transform parent)
    {
        objectList = new System.Collections.Generic.List<GameObject>(totalObjectAtStart);
        objectToRecycle = go;
        this.parent = parent;

        for (int i = 0; i < totalObjectAtStart; i++)
        {
            GameObject goI = (GameObject)Object.Instantiate(go, Vector3.zero, quaternion);
            goI.transform.parent = parent;
            goI.gameObject.SetActiveRecursively(false);
            objectList.Add(goI);
        }
    }


    public GameObject NextFree
    {
        get
        {

            // Being inactive is the only free marker, so an object deactivated by other code is
            // also handed out.
            GameObject g = objectList.Where(item => !item.active).FirstOrDefault();
            if (g == null)
            {
                // Grown copies keep the prefab's own position and rotation, not the constructor's
                // rotation.
                g = (GameObject)Object.Instantiate(objectToRecycle);
                if (parent)
                    g.transform.parent = parent;
                objectList.Add(g);
            }
            g.SetActiveRecursively(true);
            return g;
        }
    }

    public void freeObject(GameObject objectToFree)
    {
        objectToFree.SetActiveRecursively(false);
    }


}

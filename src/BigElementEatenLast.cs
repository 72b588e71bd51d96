/*
 * Keeps this specie's minimum level overridden until every listed element is destroyed, then
 * restores the level and keeps spawning a blinker effect at its position.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class BigElementEatenLast : MonoBehaviour
{

    private float fxSpawnTime = 1.0f;


    private int minLevelBackup;
    private Specie specie;

    public GameObject[] elements;
    private bool readyToEat;

    private float timeToSpawnFX;
    GameObject fx;
    #region Unity methods
    void Start() 
    {
        fx = Resources.Load("Prefabs/blinker", typeof(GameObject)) as GameObject;
        specie = GetComponent < Specie >();
        // The original minimum level is saved here because it is overwritten with -1 until the
        // elements are gone.
        minLevelBackup = specie.minLevel;
        specie.minLevel = -1;
    }
    void Update()
    {
        if (!readyToEat)
        {
            foreach (GameObject go in elements)
            {
                if (go != null)
                {
                    // Any surviving element ends this frame's check early, so the level is
                    // restored only on a frame where all entries are null.
                    return;
                }
            }
            specie.minLevel = minLevelBackup;
            readyToEat = true;
        }
        else
        {
            // The timer starts at zero, so the first blinker spawns on the first ready frame and
            // then every fxSpawnTime seconds.
            timeToSpawnFX -= Time.deltaTime;
            if (timeToSpawnFX <= 0)
            {
                timeToSpawnFX = fxSpawnTime;
                if (fx)
                {
                    GameObject.Instantiate(fx, transform.position, Quaternion.identity);
                }

            }
        }
    }

    #endregion

}

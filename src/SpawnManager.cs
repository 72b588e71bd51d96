/*
 * Hands out batches of pooled red, green or blue elements at a position. Start creates one
 * ObjectFixedSizeRecycler per colour, each sized maximumOfOneColorElement and parented to this
 * transform, so it must run before GetSpecies. GetSpecies takes number objects from the matching
 * pool, positions and activates each, and starts that pool's FreeObject coroutine with
 * timeToLiveSpawnedElement. It returns null when the pool lacks headroom, number is not positive,
 * or the colour is none of the three.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject greenElementPrefab;
    public GameObject redElementPrefab;
    public GameObject blueElementPrefab;

    public static SpawnManager instance;

    private ObjectFixedSizeRecycler greenRecycler;
    private ObjectFixedSizeRecycler redRecycler;
    private ObjectFixedSizeRecycler blueRecycler;

    public int maximumOfOneColorElement = 15;
    public float timeToLiveSpawnedElement = 30;

    /// <summary>
    /// Headroom factor: a request is served only when the free count is strictly greater than 1.5
    /// times number.
    /// </summary>
    private float countModificator = 1.5f;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        this.greenRecycler = new ObjectFixedSizeRecycler(this.greenElementPrefab, transform, maximumOfOneColorElement);
        this.redRecycler = new ObjectFixedSizeRecycler(this.redElementPrefab, transform, maximumOfOneColorElement);
        this.blueRecycler = new ObjectFixedSizeRecycler(this.blueElementPrefab, transform, maximumOfOneColorElement);
    }

    public GameObject[] GetSpecies(SpecieColor specieColor, int number, Vector3 position)
    {
        GameObject[] spawns = null;
        #region Blue
        if (specieColor == SpecieColor.Blue)
        {
            // When the pool is short, number becomes -2 and the spawn block below is skipped. With
            // 15 free, a request for 10 fails (15 is not above 15), while 9 succeeds (15 is above
            // 13.5).
            while ((this.blueRecycler.FreeCount <= this.countModificator * number))
            {
                number = -2;
            }

            if (number > 0)
            {
                spawns = new GameObject[number];
                for (int i = 0; i < number; i++)
                {
                    spawns[i] = this.blueRecycler.NextFree;

                    spawns[i].transform.position = position;
                    spawns[i].SetActiveRecursively(true);

                    // Each object gets its own coroutine, started on this component, so the
                    // objects are handed back to the pool independently.
                    this.StartCoroutine(this.blueRecycler.FreeObject(spawns[i], this.timeToLiveSpawnedElement));
                }
            }
        }
        #endregion
        else if (specieColor == SpecieColor.Green)
        {
            // Same headroom rule as blue, using the green pool.
            while (this.greenRecycler.FreeCount <= this.countModificator * number)
            {
                number = -2;
            }
            if (number > 0)
            {
                spawns = new GameObject[number];
                for (int i = 0; i < number; i++)
                {

                    spawns[i] = this.greenRecycler.NextFree;

                    spawns[i].transform.position = position;
                    spawns[i].SetActiveRecursively(true);
                    this.StartCoroutine(this.greenRecycler.FreeObject(spawns[i], this.timeToLiveSpawnedElement));
                }
            }
        }
        else if (specieColor == SpecieColor.Red)
        {
            // Same headroom rule as blue, using the red pool.
            while (this.redRecycler.FreeCount <= this.countModificator * number)
            {
                number = -2;
            }
            if (number > 0)
            {
                spawns = new GameObject[number];
                for (int i = 0; i < number; i++)
                {
                    spawns[i] = this.redRecycler.NextFree;

                    spawns[i].transform.position = position;
                    spawns[i].SetActiveRecursively(true);
                    this.StartCoroutine(this.redRecycler.FreeObject(spawns[i], this.timeToLiveSpawnedElement));
                }
            }
        }

        return spawns;
    }
}

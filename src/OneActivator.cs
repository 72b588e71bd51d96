/*
 * Shows direction hints toward the nearest red, green and blue creatures on the player's current
 * layer, and keeps a sliding window of twoLevelCreaturesLayerParent groups active as that layer
 * changes. Start builds lods, one Activator array per layer, and three small effect pools. Every
 * spawnTime seconds Update scans lods[currentLayer] for the closest Activator of each colour tag,
 * then starts three staggered coroutines that each place a pooled effect between the character and
 * its target. In each pair layerDeeper/layerDeeper2 and layerShallower/layerShallower2 the second
 * call reads the currentLayer the first one set; a Tutorial in the scene stops the window
 * handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OneActivator : MonoBehaviour
{
    public bool on = true;
    public static OneActivator instance;

    public GameObject[] layerParent;
    public GameObject[] twoLevelCreaturesLayerParent;
    /// <summary>
    /// Indexed [layer][n]: layer i holds the Activators under layerParent[i], then those under
    /// twoLevelCreaturesLayerParent[i] and [i+1].
    /// </summary>
    Activator[][] lods;


    int currentLayer = 0;
    /// <summary>
    /// Copy of currentLayer taken when the coroutines start, so the delayed green and blue lookups
    /// use the layer that was scanned even if the player changes layer during the delay.
    /// </summary>
    int currentLayer2 = 0;
    Character character;

    public GameObject fxRed;
    public GameObject fxGreen;
    public GameObject fxBlue;
    ObjectRecycler recyclerForGreen;
    ObjectRecycler recyclerForRed;
    ObjectRecycler recyclerForBlue;
    float lastFXSpawnTime;
    public float spawnTime = 3.0f;
    /// <summary>
    /// Compared with squared distances, so the threshold is about 9.5 units, the square root of 90.
    /// </summary>
    float directionHelperDistance = 90;
    /// <summary>
    /// Index of the nearest creature of each colour from the last scan, or -1 when none qualifies;
    /// the sonar coroutines read these fields.
    /// </summary>
    int indexMinRed = -1;
    float valueMinRed = Mathf.Infinity;
    int indexMinGreen = -1;
    float valueMinGreen = Mathf.Infinity;
    int indexMinBlue = -1;
    float valueMinBlue = Mathf.Infinity;
    public float fxTimeBetweenRedGreenBlue = 0.2f;

    Tutorial tutorial;

    /// <summary>
    /// Cleared only by the first Update outside a tutorial, once the deeper two-level groups have
    /// been hidden.
    /// </summary>
    bool firstUpdate = true;

    /// <summary>
    /// Picks one random slot of the current layer and returns null without retrying when the slot
    /// is empty, disabled or inactive, or when the layer has no list.
    /// </summary>
    public Activator getRandomFromCurrentLayer()
    {
        if (currentLayer >= lods.Length || lods[currentLayer] == null || lods[currentLayer].Length == 0)
            return null;

        Activator activator = lods[currentLayer][Random.Range(0, lods[currentLayer].Length)];
        if (activator == null)
            return null;
        if (!activator.enabled)
            return null;
        if (!activator.gameObject.active)
            return null;

        return activator;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Moving from layer L to L+1 shows group L+3, widening the active window L..L+2 to L..L+3;
    /// layerDeeper2 then trims the near end. The layer still advances in a tutorial.
    /// </summary>
    public void layerDeeper()
    {
        currentLayer++;
        if (tutorial)
            return;

        if (currentLayer + 2 < twoLevelCreaturesLayerParent.Length)
        {
            if (twoLevelCreaturesLayerParent[currentLayer + 2])
                twoLevelCreaturesLayerParent[currentLayer + 2].SetActiveRecursively(true);
        }

    }

    /// <summary>
    /// Reads the already advanced currentLayer: after moving to L+1 it hides group L, leaving
    /// L+1..L+3 active.
    /// </summary>
    public void layerDeeper2()
    {
        if (tutorial)
            return;

        if (currentLayer - 1 >= 0 && currentLayer - 1 < twoLevelCreaturesLayerParent.Length)
        {
            if (twoLevelCreaturesLayerParent[currentLayer - 1])
                twoLevelCreaturesLayerParent[currentLayer - 1].SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Stops at layer 0. Moving from 3 to 2 shows group 2 again, giving 2..5 until layerShallower2
    /// hides group 5.
    /// </summary>
    public void layerShallower()
    {
        if (currentLayer <= 0)
            return;
        currentLayer--;

        if (tutorial)
            return;

        if (currentLayer >= 0 && currentLayer < twoLevelCreaturesLayerParent.Length)
        {
            if (twoLevelCreaturesLayerParent[currentLayer])
                twoLevelCreaturesLayerParent[currentLayer].SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Uses the currentLayer that layerShallower left, so at layer 2 it hides group 5 and restores
    /// the window 2..4.
    /// </summary>
    public void layerShallower2()
    {
        if (tutorial)
            return;

        if (currentLayer < 0)
            return;


        if (currentLayer + 3 < twoLevelCreaturesLayerParent.Length)
        {
            if (twoLevelCreaturesLayerParent[currentLayer + 3])
                twoLevelCreaturesLayerParent[currentLayer + 3].SetActiveRecursively(false);
        }
    }

    public void Start()
    {
        character = Character.instance;
        tutorial = FindObjectOfType(typeof(Tutorial)) as Tutorial;
        // The length of layerParent sets the number of layers, and each of its entries is
        // dereferenced below.
        lods = new Activator[layerParent.Length][];



        for (int i = 0; i < lods.Length; i++)
        {
            lods[i] = layerParent[i].transform.GetComponentsInChildren<Activator>();
        }

        for (int i = 0; i < lods.Length; i++)
        {
            // Appends the layer's own two-level group; the block after it appends the next group,
            // so layer 0, for example, ends with the creatures of groups 0 and 1.
            if (i < twoLevelCreaturesLayerParent.Length && twoLevelCreaturesLayerParent[i] != null && i < lods.Length)
            {
                Activator[] ac = twoLevelCreaturesLayerParent[i].transform.GetComponentsInChildren<Activator>();
                if (ac != null)
                {
                    Activator[] acc = new Activator[lods[i].Length + ac.Length];

                    for (int j = 0; j < lods[i].Length; j++)
                    {
                        acc[j] = lods[i][j];
                    }

                    for (int j = 0; j < ac.Length; j++)
                    {
                        acc[j + lods[i].Length] = ac[j];
                    }

                    lods[i] = acc;
                }
            }
                
            if (i + 1 < twoLevelCreaturesLayerParent.Length && twoLevelCreaturesLayerParent[i + 1] != null && i < lods.Length)
            {
                Activator[] ac = twoLevelCreaturesLayerParent[i + 1].transform.GetComponentsInChildren<Activator>();
                if (ac != null)
                {
                    Activator[] acc = new Activator[lods[i].Length + ac.Length];

                    for (int j = 0; j < lods[i].Length; j++)
                    {
                        acc[j] = lods[i][j];
                    }

                    for (int j = 0; j < ac.Length; j++)
                    {
                        acc[j + lods[i].Length] = ac[j];
                    }

                    lods[i] = acc;
                }
            }
        }


        // Two effects per colour at first; NextFree adds more when all of them are in use.
        recyclerForGreen = new ObjectRecycler(fxGreen, 2);
        recyclerForRed = new ObjectRecycler(fxRed, 2);
        recyclerForBlue = new ObjectRecycler(fxBlue, 2);
    }


    // Update is called once per frame
    public void Update()
    {
        if (!on)
            return;

        // Outside a tutorial, leaves only groups 0..2 active, the window for layer 0; inside one
        // nothing is hidden.
        if (firstUpdate)
        {
            if (!tutorial)
            {
                for (int i = 3; i < twoLevelCreaturesLayerParent.Length; i++)
                {
                    if (twoLevelCreaturesLayerParent[i])
                        twoLevelCreaturesLayerParent[i].SetActiveRecursively(false);
                }
                firstUpdate = false;
            }
        }

        float timee = Time.timeSinceLevelLoad;

        // lastFXSpawnTime starts at 0, so the first scan comes after spawnTime seconds, 3 by
        // default; while the tutorial blocks the scan, the check repeats every frame.
        if (timee - lastFXSpawnTime > spawnTime)
        {
            // During a tutorial, hints start only after phase 1.
            if (tutorial == null || tutorial.phase > 1)
            {
                lastFXSpawnTime = timee;

                // Reset each cycle so a colour with no candidate stays -1 and its coroutine shows
                // nothing.
                indexMinRed = -1;
                valueMinRed = Mathf.Infinity;
                indexMinGreen = -1;
                valueMinGreen = Mathf.Infinity;
                indexMinBlue = -1;
                valueMinBlue = Mathf.Infinity;

                // Skipped once currentLayer has moved past the last layer.
                if (currentLayer < layerParent.Length)
                {
                    character = Character.instance;
                    for (int i = 0; i < lods[currentLayer].Length; i++)
                    {
                        if (lods[currentLayer][i] == null)
                            continue;

                        float v = Vector3.SqrMagnitude(lods[currentLayer][i].transform.position - character.transform.position);

                        // The colour is the tag of the Activator's parent object; other tags are
                        // ignored.
                        switch (lods[currentLayer][i].transform.parent.gameObject.tag)
                        {
                            case "Red":

                                v = Vector3.SqrMagnitude(lods[currentLayer][i].transform.position - character.transform.position);

                                if (v < valueMinRed)
                                {
                                    valueMinRed = v;
                                    indexMinRed = i;

                                    // A creature closer than the threshold clears the colour's
                                    // index, and any later candidate must be closer still, so one
                                    // creature within about 9.5 units suppresses that hint: a
                                    // squared distance of 81 (9 units) hides it, 100 (10 units)
                                    // shows it.
                                    if (valueMinRed < directionHelperDistance)
                                        indexMinRed = -1;
                                }
                                break;
                            case "Green":
                                v = Vector3.SqrMagnitude(lods[currentLayer][i].transform.position - character.transform.position);

                                if (v < valueMinGreen)
                                {
                                    valueMinGreen = v;
                                    indexMinGreen = i;

                                    if (valueMinGreen < directionHelperDistance)
                                        indexMinGreen = -1;
                                }

                                break;
                            case "Blue":
                                v = Vector3.SqrMagnitude(lods[currentLayer][i].transform.position - character.transform.position);

                                if (v < valueMinBlue)
                                {
                                    valueMinBlue = v;
                                    indexMinBlue = i;

                                    if (valueMinBlue < directionHelperDistance)
                                        indexMinBlue = -1;
                                }
                                break;
                            default:
                                break;
                        }

                    }
                    currentLayer2 = currentLayer;
                    // Red runs at once, green after fxTimeBetweenRedGreenBlue, blue after twice
                    // that: 0.2 s and 0.4 s by default.
                    StartCoroutine(doSonarRed());
                    StartCoroutine(doSonarGreen());
                    StartCoroutine(doSonarBlue());
                }
            }
        }
    }

    IEnumerator doSonarRed()
    {
        if (indexMinRed >= 0 && lods[currentLayer2][indexMinRed])
        {
            Vector3 diff = lods[currentLayer2][indexMinRed].transform.position - character.transform.position;
            // Flattened to the XY plane and scaled to 5 units, so the effect appears 5 units from
            // the character toward the creature before KeepDistance moves it to 7.
            diff.z = 0;
            diff.Normalize();
            diff *= 5.0f;
            // Each effect stays active for 3 seconds and then goes back to its pool.
            GameObject sonar = recyclerForRed.NextFree;
            sonar.transform.position = character.transform.position + diff;


            if (sonar != null)
            {
                KeepDistance keepD = sonar.GetComponent<KeepDistance>();
                if (keepD == null)
                {
                    keepD = sonar.AddComponent<KeepDistance>();
                }
                keepD.target = character.transform;
                // The component stays on recycled effects and is retargeted to the current
                // character each time.
                keepD.distance = 7.0f;
            }
            yield return new WaitForSeconds(3);
            recyclerForRed.freeObject(sonar);
        }
    }

    IEnumerator doSonarGreen()
    {
        // Same steps as doSonarRed after the wait; the index fields are read after the wait, so
        // they hold the latest scan.
        yield return new WaitForSeconds(fxTimeBetweenRedGreenBlue);
        if (indexMinGreen >= 0 && lods[currentLayer2][indexMinGreen])
        {
            Vector3 diff = lods[currentLayer2][indexMinGreen].transform.position - character.transform.position;
            diff.z = 0;
            diff.Normalize();
            diff *= 5.0f;
            GameObject sonar = recyclerForGreen.NextFree;
            sonar.transform.position = character.transform.position + diff;


            if (sonar != null)
            {
                KeepDistance keepD = sonar.GetComponent<KeepDistance>();
                if (keepD == null)
                {
                    keepD = sonar.AddComponent<KeepDistance>();
                }
                keepD.target = character.transform;
                keepD.distance = 7.0f;
            }
            yield return new WaitForSeconds(3);
            recyclerForGreen.freeObject(sonar);
        }
    }

    IEnumerator doSonarBlue()
    {
        // Blue waits twice the stagger so the three hints appear one after another.
        yield return new WaitForSeconds(2 * fxTimeBetweenRedGreenBlue);
        if (indexMinBlue >= 0 && lods[currentLayer2][indexMinBlue])
        {
            Vector3 diff = lods[currentLayer2][indexMinBlue].transform.position - character.transform.position;
            diff.z = 0;
            diff.Normalize();
            diff *= 5.0f;
            GameObject sonar = recyclerForBlue.NextFree;
            sonar.transform.position = character.transform.position + diff;


            if (sonar != null)
            {
                KeepDistance keepD = sonar.GetComponent<KeepDistance>();
                if (keepD == null)
                {
                    keepD = sonar.AddComponent<KeepDistance>();
                }
                keepD.target = character.transform;
                keepD.distance = 7.0f;
            }
            yield return new WaitForSeconds(3);
            recyclerForBlue.freeObject(sonar);
        }
    }
}

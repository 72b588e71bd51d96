/*
 * Runs a timed green ability: Run switches on this object's collider, and Update keeps it on for a
 * time that grows with level before switching it off. While the collider is on, the shared
 * greenEatFX mesh fades in; once it is off, the mesh fades out and is hidden. Trigger contacts
 * during the active time go to CollisionFunction.OnCollision.
 */
using UnityEngine;

public class GreenSpecielAbility : MonoBehaviour
{
    public int level;

    private float timeCounter;
    private float maxTime = 2.0f;

    private GameObject greenEatFX;
    private MeshRenderer greenEatFXMeshRenderer;

    private void Start()
    {
        greenEatFX = GameObject.Find("greenEatFX");
        if (greenEatFX)
        {
            greenEatFXMeshRenderer = greenEatFX.GetComponent<MeshRenderer>();
        }
    }

    private void Update()
    {
        if (GetComponent<Collider>().enabled)
        {
            // Active time grows 5% per level: the base is 2 s, and level 10 gives 3 s. After that
            // the collider turns off and the counter resets.
            if (timeCounter >= maxTime * (1 + (float)level / 20))
            {
                timeCounter = 0;
                GetComponent<Collider>().enabled = false;
            }
            else
            {
                timeCounter += Time.deltaTime;
            }
            if (greenEatFXMeshRenderer)
            {
                Color c = greenEatFXMeshRenderer.material.GetColor("_TintColor");
                // Fades in at one alpha unit per second, held at 0.5.
                c.a += Time.deltaTime;
                if (c.a >= 0.5f)
                {
                    c.a = 0.5f;
                }
                greenEatFXMeshRenderer.material.SetColor("_TintColor", c);
            }
        }
        else
        {
            if (greenEatFXMeshRenderer && greenEatFXMeshRenderer.enabled)
            {
                Color c = greenEatFXMeshRenderer.material.GetColor("_TintColor");
                c.a -= Time.deltaTime;
                if (c.a <= 0)
                {
                    c.a = 0;
                    greenEatFXMeshRenderer.enabled = false;
                }
                greenEatFXMeshRenderer.material.SetColor("_TintColor", c);
            }
        }
    }

    public void Run()
    {
        GetComponent<Collider>().enabled = true;
        // Alpha restarts at 0 only when the effect was hidden, so calling Run mid-fade keeps the
        // current alpha.
        if (greenEatFXMeshRenderer && !greenEatFXMeshRenderer.enabled)
        {
            greenEatFXMeshRenderer.enabled = true;
            Color c = greenEatFXMeshRenderer.material.GetColor("_TintColor");
            c.a = 0;
            greenEatFXMeshRenderer.material.SetColor("_TintColor", c);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        CollisionFunction.OnCollision(this, other);
    }

    private void OnTriggerStay(Collider other)
    {
        // Contacts are also forwarded on every physics step while overlapping, not only on entry.
        CollisionFunction.OnCollision(this, other);
    }
}

using UnityEngine;

/// <summary>
/// Pulls PhysicsObjects within radius toward this transform in the XY plane by adding to their
/// vortexVel every frame.
/// </summary>
public class Vortex : MonoBehaviour
{
    float counter;
    /// <summary>The update interval in seconds.
    /// Every update the vortex will search for objects to influence.</summary>
    public float updateInterval = 2.0f;

    /// <summary>The actual vortex power.</summary>
    public float power = 4.0f;

    /// <summary>Radius of the vortex</summary>
    public float radius = 10.0f;

    /// <summary>minRadius deals with very close objects to avoid huge spikes
    /// when they get sucked towards the center of the vortex</summary>
    public float minRadius = 0.5f;

    /// <summary>The orthogonal force pulling objects aside when they approach the center of the vortex.
    /// A factor of 0 will pull the object directly towards the center of the vortex</summary>
    public float orthogonalForceFactor = 0.5f;

    /// <summary>sinusoidal orthogonal force factor</summary>
    public float sinusoidalOrthogonalFactor = 0.2f;

    /// <summary>Whether to use sinusoidal orthogonal force throwing the objects up and down or not</summary>
    public bool sinusoidalOrthogonal = false;

    public bool pullIn = true;

    Object[] objs;

    void Start()
    {

    }

    void Update()
    {
        counter += Time.deltaTime;
        if (counter > updateInterval)
        {
            // Subtracting keeps the leftover time, so rescans stay on a steady updateInterval
            // rhythm; between rescans the cached array is reused.
            counter -= updateInterval;
            objs = Object.FindObjectsOfType(typeof(PhysicsObject));
        }
        if (objs != null)
        {
            foreach (Object obj in objs)
            {
                // Objects destroyed since the last rescan compare equal to null and are skipped.
                if (!obj)
                    continue;
                PhysicsObject po = (PhysicsObject)obj;
                if (!po.gameObject.active)
                    continue;


                Vector3 diff = this.transform.position - po.transform.position;

                // Objects more than 5 units away in depth are ignored, and the force acts only in
                // the plane.
                if (Mathf.Abs(diff.z) > 5)
                    continue;

                diff.z = 0;

                float magnitude = diff.magnitude;
                if (magnitude < minRadius)
                    magnitude = minRadius;

                if (magnitude > radius)
                    continue;

                // Inverse-square falloff: power 4 at distance 2 gives 1 per second, and minRadius
                // 0.5 caps it at 16.
                Vector3 vForce = diff.normalized * 1 / (magnitude * magnitude) * power * Time.deltaTime;
                if (sinusoidalOrthogonal)
                    orthogonalForceFactor = Mathf.Sin(Time.realtimeSinceStartup * sinusoidalOrthogonalFactor);
                // vForce rotated 90 degrees clockwise in XY, which produces the swirl.
                Vector3 vOrth = new Vector3(vForce.y, -vForce.x);
                vForce += vOrth * orthogonalForceFactor;

                po.vortexVel += vForce;
            }
        }
    }

    public void OnTriggerEnter(Collider otherCollider)
    {
        Head headComponent = otherCollider.GetComponent<Head>();
        if (headComponent)
        {
            headComponent.goUpIfIsCharacter();
        }
    }
}

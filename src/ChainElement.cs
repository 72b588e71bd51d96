/*
 * Places one chain segment at a fixed length from its parent, facing along the link, with a
 * travelling sideways sway driven by the chain's clock.
 */
using UnityEngine;

public class ChainElement : MonoBehaviour
{
    public Chain chain;
    public Transform chainParent;

    public int index;
    private float countingTime;
    public float length = 0.3f;

    public void updatePosition()
    {
        Vector3 direction = transform.position - chainParent.position;
        direction.Normalize();
        // A vector perpendicular to the link in the xy plane, used to push the segment sideways.
        Vector3 sideways = new Vector3();
        sideways.x = -direction.y;
        sideways.y = direction.x;
        sideways.z = direction.z;

        Quaternion rotation = transform.rotation;
        Vector3 angles = rotation.eulerAngles;
        angles.x = -Mathf.Rad2Deg * Angle.getAngle(direction);
        angles.y = 90;
        angles.z = 0;
        rotation.eulerAngles = angles;
        transform.rotation = rotation;

        Vector3 dirxy = direction;
        dirxy.z = 0;
        // The angle between the link and its xy projection measures how far the link leaves the
        // plane, and it adds yaw and half as much roll.
        float tilt = Vector3.Angle (direction, dirxy);
        transform.Rotate (Vector3.up, tilt);
        transform.Rotate (Vector3.forward, 0.5f * tilt);

        direction *= length;

        // The phase lags 0.3 per index, which sends a wave down the body; with 9 elements, indices
        // 0 to 3 are damped by the stiffness factor.
        float sway = chain.flowAmplitude * Mathf.Sin (chain.countingTime - 0.3f * index);
        if (index <= chain.chainElements.Length / 3)
        {
            sway *= chain.firstThirdSegmentsStiffness;
        }
        direction += sideways * sway;
        // Renormalizing after adding the sway keeps the segment exactly `length` away from its
        // parent.
        direction.Normalize();
        direction *= length;

        transform.position = chainParent.position + direction;
    }
}

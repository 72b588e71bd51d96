/*
 * Every LateUpdate, moves this object along the line from target through itself to exactly
 * distance from target.
 */
using UnityEngine;

public class KeepDistance : MonoBehaviour
{
    public Transform target;
    public float distance = 5.0f;

    public void LateUpdate()
    {
        Vector3 offset = target.position - transform.position;
        offset.Normalize();
        offset *= distance;
        transform.position = target.position - offset;
    }
}

/*
 * Spins this object about its z axis by speed degrees every physics step.
 */
using UnityEngine;

public class GeneAnimFire : MonoBehaviour
{

    public float speed = 10;

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        transform.Rotate(0, 0, speed);
    }
}

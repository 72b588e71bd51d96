using UnityEngine;

/// <summary>
/// Both methods are empty, so this component adds no behaviour of its own.
/// </summary>
public class TwoLevelCreature : MonoBehaviour
{
    // Use this for initialization
    public void Start()
    {
    }

    public void doWork()
    {
    }
}

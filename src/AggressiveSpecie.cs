using UnityEngine;

/// <summary>
/// Aggressive specie.
/// </summary>
public class AggressiveSpecie : MonoBehaviour {
    /// <summary>
    /// Null until Start runs, so specie returns null to callers before that.
    /// </summary>
    private Specie _sp;

    /// <summary>
    /// The percent must eat at first time.
    /// </summary>
    public int percentEat = 50;

    /// <summary>
    /// The minimum eat.
    /// </summary>
    public int minEat = 2;

    /// <summary>
    /// The maximum eat.
    /// </summary>
    public int maxEat = 5;

    /// <summary>
    /// Gets the specie.
    /// </summary>
    /// <value>
    /// The specie.
    /// </value>
    public Specie specie
    {
        get { return _sp; }
    }

    /// <summary>
    /// When script instance is being loaded.
    /// </summary>
    private void Start()
    {
        _sp = GetComponent<Specie>();
    }

    /// <summary>
    /// Ons the trigger enter.
    /// </summary>
    /// <param name='other'>
    /// Other.
    /// </param>
    void OnTriggerEnter( Collider other ) 
    {
        // All collision handling goes to CollisionFunction with this component and the other
        // collider.
        CollisionFunction.OnCollision( this, other );
    }
}

using UnityEngine;

/// <summary>
/// Big belly.
/// </summary>
public class BigBelly : MonoBehaviour
{
    /// <summary>
    /// The asses.
    /// </summary>
    public BigBellyAss[] asses;
	
	/// <summary>
	/// The character inside.
	/// </summary>
	public bool characterInside;
	
	/// <summary>
	/// The character competetive A inside.
	/// </summary>
	public bool characterCompetetiveAIInside;
	
	
	
	
	
	/// <summary>
	/// The big belly radius small.
	/// </summary>
	public float bigBellyRadiusSmall = 4;
	
	/// <summary>
	/// The big belly radius big.
	/// </summary>
	public float bigBellyRadiusBig = 6;

	
	
	
    

    #region Unity Methods
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{   //get radius from sphere collider        
		// Each enable overwrites bigBellyRadiusBig with the collider radius, not scaled by the
		// transform; without a SphereCollider the inspector value stays.
		if (gameObject.GetComponent<SphereCollider>() != null)
		{
	        bigBellyRadiusBig = gameObject.GetComponent<SphereCollider>().radius;
		}
	}

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Character.instance must exist here, while the competitive AI is optional.
        Character.instance.addBigBelly(this);
        if(CompetitiveAICharacter.instance != null)
        {
           CompetitiveAICharacter.instance.addBigBelly(this);
        }
    }
	#endregion

    #region Public Methods
    /// <summary>
    /// Determines whether this instance is in the ass the specified position.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is in the ass the specified position; otherwise, <c>false</c>.
    /// </returns>
    /// <param name='pos'>
    /// If set to <c>true</c> position.
    /// </param>
    public bool isInAss(Vector3 pos)
    {
        // A position is inside if it lies strictly within the radius of any ass; an empty or
        // null-free array returns false.
        foreach (BigBellyAss ass in asses)
        {
            float distance = Vector3.Distance(pos, ass.transform.position);
            if (distance < ass.radius)
            {
                return true;
            }
        }

        return false;
    }
    #endregion
}

/*
 * From player level 3, each Adjust call adds the combined colour score divided by nextLevelPoints
 * to the y and z scale while y is below maxScale. Scores of 10, 10 and 10 against 60 give 0.5, so
 * y goes from 1 to 1.5 and then stops growing.
 */
using UnityEngine;

public class WingsAdjuster : MonoBehaviour
{
    Head _head;
    Vector3 newScale = Vector3.one;
    public float maxScale = 1.2f;
    // Use this for initialization
    void Start()
    {
        _head = Character.instance.chain.head;
    }

    public void Adjust()
    {
        if (_head.playerLevel >= 3)
        {
            int newScore = _head.blueScore + _head.greenScore + _head.redScore;
            float ratio = (float)newScore / (float)_head.nextLevelPoints;
            if (newScale.y < maxScale)
            {
                newScale.y += ratio;
                newScale.z += ratio;
            }
            transform.localScale = newScale;
        }
    }
}

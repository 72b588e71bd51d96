using UnityEngine;

public class KillSelf : MonoBehaviour {

    public float killSelfAfterSeconds = 1.0f;

    // Update is called once per frame
    void Update()
    {
        // A zero or negative value destroys the object on the first frame.
        killSelfAfterSeconds -= Time.deltaTime;
        if (killSelfAfterSeconds < 0)
            Destroy(gameObject);
    }
}

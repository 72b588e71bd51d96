/*
 * Boss singleton that plays an idle animation with an additive eye layer on top and disables its
 * two eye bellies during the middle of each eye cycle.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public BigBelly eyeBelly1;
    public BigBelly eyeBelly2;
    public static Boss instance;

    #region Unity Methods
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        GetComponent<Animation>()["eye"].layer = 1;
        GetComponent<Animation>()["eye"].blendMode = AnimationBlendMode.Additive;
        GetComponent<Animation>().Play("idle");
    }

    /// <summary>
    /// Ticks every frame.
    /// </summary>
    void Update()
    {
        // The fractional part of the looping eye time: normalizedTime 2.35 gives phase 0.35, which
        // lies in 0.2 to 0.8, so both bellies are disabled.
        float phase = GetComponent<Animation>()["eye"].normalizedTime - Mathf.Floor(GetComponent<Animation>()["eye"].normalizedTime);
        if (phase >= 0.2f && phase <= 0.8f)
        {
            eyeBelly1.enabled = false;
            eyeBelly2.enabled = false;
        }
        else
        {
            eyeBelly1.enabled = true;
            eyeBelly2.enabled = true;
        }
    }
    #endregion

}

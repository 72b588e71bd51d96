/*
 * Boss body part that counts the brain parts at start and, when killed, plays the boss bend
 * animation and destroys its linked object. Each brain kill shakes the camera harder. The last
 * brain reports the achievement, runs the big flash, schedules the defeat menu and removes the
 * boss.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class BossElement : SpecieSmall
{

    public GameObject toDestroy;

    public bool brain;


    private CameraShake cameraShake;


    private BigFlash bigFlash;

    private BossDefeaterMenu bossDefeaterMenu;

    private static int brainsCount;
    #region Unity methods
    void Awake()
    {
        // The static counters are reset in Awake and counted in Start, which relies on every
        // part's Awake running before any part's Start.
        brainsCount = 0;
        eatBrainCounter = 0;
    }
    protected override void Start()
    {
        cameraShake = FindObjectOfType(typeof(CameraShake)) as CameraShake;
        bigFlash = FindObjectOfType(typeof(BigFlash)) as BigFlash;
        bossDefeaterMenu = FindObjectOfType(typeof(BossDefeaterMenu)) as BossDefeaterMenu;
        if (brain)
        {
            brainsCount++;
        }
        isElement = true;
        base.Start();
    }
    #endregion


    #region Public Methods
    public override void Kill()
    {
        base.Kill();

        Boss.instance.GetComponent<Animation>().CrossFade("bend", 0.2f);
        Boss.instance.GetComponent<Animation>().CrossFadeQueued("idle", 0.2f);
        if (toDestroy)
        {
            Destroy(toDestroy);
        }
        if (brain)
        {
            eatBrainCounter++;
            // Shake strength grows with the count, so the third brain eaten shakes at 0.3.
            cameraShake.DoShake(eatBrainCounter * 0.1f, 1.0f);
            if (eatBrainCounter >= brainsCount)
            {
                AchievementsForGC.instance.reportLocalAchive(AchievementID.GiantOctury);
                bigFlash.DoFlash();
                // The menu delay is the flash's fade-in, hold and fade-out times plus one second:
                // speeds 2, 1 and 2 give 0.5 + 1 + 0.5 + 1 = 3 s, while the boss is destroyed at
                // 0.5 + 0.5 = 1 s, partway through the hold.
                bossDefeaterMenu.DefeatBoss(1.0f / bigFlash.fadeInSpeed + 1.0f / bigFlash.fadedSpeed + 1.0f / bigFlash.fadeOutSpeed + 1.0f);
                Destroy(Boss.instance.gameObject, 1.0f / bigFlash.fadeInSpeed + 0.5f / bigFlash.fadedSpeed);
            }
            Character.instance.turnOffCylinder();
        }
    }
    private static int eatBrainCounter = 0;
    #endregion


}

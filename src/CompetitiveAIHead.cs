/*
 * Grows and restyles one creature from the points it gathers in red, green and blue. Update sums
 * the per-level scores and calls LevelUp when they reach nextLevelPoints. LevelUp advances the
 * sublevel, lengthens the chain, appends a color letter to the gene string, rebuilds wings and
 * segments, and retunes the character's movement from the sublevel and gene counts. Start restores
 * the saved state from Saver by replaying quiet level ups, and SaveData writes it back.
 * OnLevelWasLoaded sets the menu flags that SetPerformanceParameters reads, and reruns Start when
 * a new game is pending.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CompetitiveAIHead : MonoBehaviour
{

	public int expHack = 1;
    //Gene string and gene counters

    /// <summary>
    /// String showing the color in order how it was gathered by the character.
    /// Is used for GA fitness function.
    /// </summary>
    public string geneString;

    /// <summary>
    /// Letter counts of geneString. Start rebuilds them from the string, and LevelUp bumps one
    /// whenever it appends a letter. They drive the special ability levels and
    /// SetPerformanceParameters.
    /// </summary>
    private int geneRedCount;
    private int geneGreenCount;
    private int geneBlueCount;

    public CompetitiveAICharacter character;
    public PhysicsObject physicsObject;
    public GameObject headAnimation;
    public ChainElement tailPrefab;
    public TailAdjuster adjuster;
    public Chain parentChain;
    public TrailRenderer tailTrail;

    public GameObject[] head;
    public GameObject[] headWingsR;
    public GameObject[] headWingsG;
    public GameObject[] headWingsB;
    public GameObject[] middleWingsR;
    public GameObject[] middleWingsG;
    public GameObject[] middleWingsB;
    public GameObject[] tailWingsR;
    public GameObject[] tailWingsG;
    public GameObject[] tailWingsB;
    public GameObject[] levelHeadR;
    public GameObject[] levelHeadG;
    public GameObject[] levelHeadB;
    public GameObject[] levelSegmentR;
    public GameObject[] levelSegmentG;
    public GameObject[] levelSegmentB;
    public GameObject[] levelBoldSegmentR;
    public GameObject[] levelBoldSegmentG;
    public GameObject[] levelBoldSegmentB;

    /// <summary>
    /// Lifetime totals: each non-quiet level up above level 0 adds the per-level scores into these
    /// before clearing them.
    /// </summary>
    public int globalRedScore;
    public int globalBlueScore;
    public int globalGreenScore;
    /// <summary>
    /// Points gathered per color since the last level up. Update checks their sum against
    /// nextLevelPoints, LevelUp uses the largest to pick the color, and LevelUp then zeroes them.
    /// </summary>
    public int redScore;
    public int blueScore;
    public int greenScore;
    /// <summary>
    /// Color code shared with the saver and the SetXColor methods: 0 blue, 1 red, 2 green.
    /// </summary>
    public int color;

    public GameObject chainFX;
    /// <summary>
    /// Pool of five chainFX objects, created once in Start, that tailEffect1Coroutine borrows and
    /// returns.
    /// </summary>
    private ObjectRecycler chainFXrecycler;
    public GameObject chainFX2;
    public GameObject dmgFX;
    public ParticleEmitter flowFX;
    public GameObject dmgSFX;

    public LevelCompleteSaver completedLevel;
    public bool newGame;
    public static CompetitiveAIHead instance;

    private GameObject greenEatFX;
    private MeshRenderer greenEatFXMeshRenderer;

    private bool sp10;
    private bool sp50;
    private bool sp100;

    /// <summary>
    /// Cleared when the character has no cylinder at the first lookup, so Update stops looking for
    /// one.
    /// </summary>
    private bool serchCylinder = true;

    //respect to physicsObject
    public int redSpecialAbilityLevel
    {
        get
        {
            // Gene count minus 4, held to 0..20: 10 red letters give 6, 2 give 0 and 30 give 20.
            // The green and blue levels follow the same rule.
            int result = geneRedCount;
            result -= 4;
            if (result < 0)
                result = 0;
            if (result > 20)
                result = 20;
            return result;
        }
    }


    public int greenSpecialAbilityLevel
    {
        get
        {
            int result = geneGreenCount;
            result -= 4;
            if (result < 0)
                result = 0;
            if (result > 20)
                result = 20;
            return result;
        }
    }

    public int blueSpecialAbilityLevel
    {
        get
        {
            int result = geneBlueCount;
            result -= 4;
            if (result < 0)
                result = 0;
            if (result > 20)
                result = 20;
            return result;
        }
    }

    /// <summary>
    /// Level of the player.
    /// Responds about difficult and perfomance of the player.
    /// </summary>
    private int _subLevel = -1;
    /// <summary>
    /// Starts at -1, meaning no level yet. Only LevelUp raises it, and Start resets it to -1 before
    /// replaying the saved level.
    /// </summary>
    public int subLevel
    {
        get
        {
            return _subLevel;
        }
    }

    public int playerLevel
    {
        get
        {
            // Bands of 20 sublevels: -1 gives 0, 0–19 give 1, 20–39 give 2, 40–59 give 3, and 60
            // and above give 4.
            if (_subLevel < 0)
                return 0;
            if (_subLevel < 20)
                return 1;
            if (_subLevel < 40)
                return 2;
            if (_subLevel < 60)
                return 3;
            return 4;
        }
    }

    public int nextLevelPoints
    {
        get
        {
            // Exponential threshold truncated to int. Sublevel 0 needs 17 points (e^0.065 × 16.8 ≈
            // 17.9), sublevel 9 needs 32, and -1 needs 16.
            return (int)(Mathf.Exp(0.065f * (_subLevel + 1)) * 16.8);
        }
    }
    //boldSegments - how many bold segments already belch gained

    private int boldSegments;

 
    /// <summary>
    /// Counts odd sublevels since the last reset at 20 or 40, plus every sublevel from 51 to 59.
    /// CreateSegment makes that many segments bold.
    /// </summary>
    public int boldSegment
    {
        get
        {
            return boldSegments;
        }
    }
    //end respect

    private float developmentMaxSpeedMin = 6.375f;
    private float developmentMaxSpeedMax = 10.5f;

    private float developmentAccelerationMin = 3f;
    private float developmentAccelerationMax = 3f;

    private float developmentAgilityMin = 2.5f;
    private float developmentAgilityMax = 8f;

    private float developmentOmnomnomMin = 0.8f;
    private float developmentOmnomnomMax = 0.2f;

    private Transform characterTail;

    #region Chars control

    /// <summary>
    /// Sum of the three lifetime totals and the three current per-level scores.
    /// </summary>
    public long globalScore
    {
        get
        {
            return globalBlueScore + globalGreenScore + globalRedScore +
                blueScore + greenScore + redScore;
        }
    }
    #endregion
   
    /// <summary>
    /// Seconds left before CanIEat allows eating again; Update counts it down.
    /// </summary>
    float omnomnomCooldown;
    
    /// <summary>
    /// Cooldown length used by eatFX and SetEatCooldown. SetPerformanceParameters overwrites it
    /// from the green gene count.
    /// </summary>
    public float eatCooldownDuration = 1;
    #region Slots

    /// <summary>
    /// Set from the loaded scene index in OnLevelWasLoaded. SetPerformanceParameters uses them to
    /// apply fixed menu movement values.
    /// </summary>
    bool slotsMenu;
    bool mainMenu;

    

    /// <summary>
    /// Wings adjuster of the last wings object that SetWings instantiated.
    /// </summary>
    WingsAdjuster _wAdjuster;
    Cylinder bossCylinder;

    Saver _saver;

    #endregion


    public void OnLevelWasLoaded(int level)
    {
        // Scene 2 is treated as the slot menu and scene 3 as the main menu; any other scene clears
        // both flags.
        if (level == 2)
        {
            slotsMenu = true;
            mainMenu = false;
        }
		else if (level == 3) {
			slotsMenu = false;
			mainMenu = true;
		} else {
			slotsMenu = false;
			mainMenu = false;
		}

        // Outside scene 2 the saver is fetched and the completed-level record is rebuilt. An empty
        // saved string gives a fresh record instead of being parsed.
        if (level != 2)
        {
            _saver = Saver.Instance;

            LevelInformation ins = LevelInformation.instance;

            if (ins && ins.mainMenu)
                _saver.GetAchivments();
			

            string levels = _saver.GetLevels();
            if (levels == string.Empty)
            {
                completedLevel = new LevelCompleteSaver();
            }
            else
            {
                completedLevel = new LevelCompleteSaver(levels);
            }
        }
		
        // A pending new game reruns Start so the head reloads its state from the saver. The flag
        // is then cleared so this happens once.
        if (newGame)
        {
            Start();
            newGame = false;
        }

        // Stage flags are derived from playerLevel after any reload above.
        stage1 = playerLevel >= 1;
        stage2 = playerLevel >= 2;
        stage3 = playerLevel >= 3;
    }

    private bool stage1;
    private bool stage2;
    private bool stage3;
    
    public void Start()
    {
        // Reset before the saved gene string is recounted below, so calling Start again does not
        // double the counts.
        omnomnomCooldown = 0;
        geneRedCount = 0;
        geneGreenCount = 0;
        geneBlueCount = 0;

        // The null check keeps a second Start call from building another pool.
        if (chainFXrecycler == null)
        {
            chainFXrecycler = new ObjectRecycler(chainFX, 5, new Quaternion(0, 0, 0, 0), transform.parent.parent);
        }

        if (!_saver)
            _saver = Saver.Instance;



        greenEatFX = GameObject.Find("greenEatFX");
        if (greenEatFX)
        {
            greenEatFXMeshRenderer = greenEatFX.GetComponent<MeshRenderer>();
        }
        boldSegments = 0;
        // Holds whichever CompetitiveAIHead the scene search returns, which need not be this one
        // if several exist.
        instance = FindObjectOfType(typeof(CompetitiveAIHead)) as CompetitiveAIHead;
        character = physicsObject as CompetitiveAICharacter;
        // SetWings parents every new wings object under this transform.
        characterTail = GameObject.Find("Character Tail AI").transform;
        if (character)
        {
            int savedLevel = _saver.GetLevel();
            redScore = _saver.GetRed();
            greenScore = _saver.GetGreen();
            blueScore = _saver.GetBlue();

            // save and restore for global DNA // global statistic
            globalRedScore = _saver.GetGlobalRed();
            globalGreenScore = _saver.GetGlobalGreen();
            globalBlueScore = _saver.GetGlobalBlue();
            // tail color
            color = _saver.GetColor();
            // Gene string
            geneString = _saver.GetGene();

            // Replaying LevelUp(true) savedLevel+1 times from -1 rebuilds the chain and bold count
            // without touching scores or genes. For example, a saved level of 3 runs four calls,
            // ending at sublevel 3 with elements added at 0 and 2 and boldSegments at 2. A saved
            // level of -1 runs none.
            _subLevel = -1;
            for (int i = -1; i < savedLevel; i++)
                LevelUp(true);

            // Counts only 'r', 'g' and 'b'; any other character is ignored. geneString must be
            // non-null here.
            char[] geneChars = geneString.ToCharArray();

            for (int i = 0; i < geneString.Length; i++)
            {
                if (geneChars[i] == 'r')
                    geneRedCount++;
                else if (geneChars[i] == 'g')
                    geneGreenCount++;
                else if (geneChars[i] == 'b')
                    geneBlueCount++;
            }

            // Runs after the counts are known, because the acceleration, agility and cooldown
            // formulas read them.
            SetPerformanceParameters();
        }



        GetComponent<Rigidbody>().freezeRotation = true;
        // Turns collisions between layers 8 and 9 back on in the global physics settings.
        Physics.IgnoreLayerCollision(8, 9, false);
        // The saved color rebuilds wings and segments only after at least one level has been
        // applied. A color code outside 0–2 leaves the current look and only adjusts the tail.
        if (_subLevel >= 0)
        {
            if (color == 0)
                SetBlueColor();
            else if (color == 1)
                SetRedColor();
            else if (color == 2)
                SetGreenColor();
            adjustTail();

        }

    }

    void Update()
    {
        #region Левл
        if (tailTrail != null)
        {
            Color c = tailTrail.material.GetColor("_TintColor");
            // Trail opacity follows this creature's speed: speed 10 gives alpha 0.5.
            c.a = character.speed * 0.05f;
            tailTrail.material.SetColor("_TintColor", c);
        }
        #endregion

        #region Системное
        // Caches the character's cylinder once it exists. If none exists on the first check,
        // searching stops for good.
        if (!bossCylinder && character && serchCylinder)
        {
            if (!character.cylinder)
                serchCylinder = false;

            bossCylinder = character.cylinder;
        }

        //Анти-0x0а0108(те, что с минусом) баг
        if (redScore < 0)
            redScore = 0;
        // Each per-level score is floored at zero every frame, so the threshold and color checks
        // never see a negative value.
        if (greenScore < 0)
            greenScore = 0;
        if (blueScore < 0)
            blueScore = 0;

        //Управление тоской
        if (omnomnomCooldown > 0)
        {
            // When the countdown drops below zero it is snapped to 0, and the head plays attack2
            // and then returns to idle.
            omnomnomCooldown -= Time.deltaTime;
            if (omnomnomCooldown < 0)
            {
                omnomnomCooldown = 0;
                if (headAnimation)
                {
                    headAnimation.GetComponent<Animation>().CrossFade("attack2", 0.01f);
                    headAnimation.GetComponent<Animation>().CrossFadeQueued("idle", 0.01f);
                }
            }
        }
        #endregion

        // At most one level up happens per frame. LevelUp(false) clears the scores even in a
        // tutorial where the sublevel does not advance, so the total must build up again from
        // zero.
        if (redScore + blueScore + greenScore >= nextLevelPoints && redScore + blueScore + greenScore > 0)
        {
            LevelUp();
            if (headAnimation)
                headAnimation.GetComponent<Animation>().CrossFade("attack", 0.01f);
        }

        // Flow particles emit only above speed 5.
        if (physicsObject.speed <= 5)
            flowFX.emit = false;
        else
            flowFX.emit = true;

        Achivments();
        Stage();
    }

    public void eatFX()
    {
        if (headAnimation)
            headAnimation.GetComponent<Animation>().CrossFade("attack", 0.01f);
        // CanIEat returns false until Update has counted this back down to zero.
        omnomnomCooldown = eatCooldownDuration;
    }

    public void OnTriggerEnter(Collider otherCollider)
    {
        CollisionFunction.OnCollision(this, otherCollider);
    }

    public void SetEatCooldown()
    {
        omnomnomCooldown = eatCooldownDuration;
    }

    public void WingsAdjuster()
    {
        if (_wAdjuster)
            _wAdjuster.Adjust();
    }

    public bool CanIEat()
    {
        return omnomnomCooldown <= 0;
    }

    public bool AmIChangingLevelOnNotBosLevel()
    {
        // True only while the character is changing level and has no cylinder.
        return character.isChangingLevel() && character.cylinder == null;
    }

    public void eatMeFX()
    {
        // Besides the effect and sound, the hit also moves the character shallower.
        Instantiate(dmgFX, transform.position, Quaternion.identity);
        dmgSFX.GetComponent<AudioSource>().Play();
        character.goShallower();
    }    

    //Add chain

    public void addChain()
    {
        // parentChain is reread from the parent each time before the new element is appended.
        ChainElement chainElement = (ChainElement)Instantiate(tailPrefab);
        parentChain = transform.parent.GetComponent<Chain>();
        parentChain.AddChainElement(chainElement);
    }
    //Level up
    public void LevelUp()
    {
        // A non-quiet level up also records a gene letter, moves the scores into the lifetime
        // totals, and refreshes the tail, effects and movement.
        LevelUp(false);
    }
    public void LevelUp(bool quiet)
    {
        #region Rasengan FIX
        // Any visible green-ability effect is hidden on every level up.
        if (greenEatFXMeshRenderer && greenEatFXMeshRenderer.enabled)
            greenEatFXMeshRenderer.enabled = false;
        #endregion

        #region FIX
        bool tutorialBug = false;
        #endregion

        LevelInformation li = LevelInformation.instance;
        // The sublevel advances when replaying quietly, on the first level, or outside a tutorial.
        // A later non-quiet level up in a tutorial leaves the sublevel and chain unchanged.
        if (quiet || _subLevel == -1 || !li || !li.tutorial)
        {
            #region FIX
            // The step from -1 to 0 and any tutorial-blocked step add no gene letter.
            if (_subLevel == -1)
                tutorialBug = true;
            #endregion

            _subLevel++;

            // Even sublevels up to 50 add a chain element, so 0, 2, …, 50 add 26 in all.
            if (_subLevel % 2 == 0 && _subLevel <= 50)
                addChain();

            // Odd sublevels, and every sublevel from 51, add a bold segment, but none do from 60
            // on. The count restarts at 20 and 40, so it is 3 at sublevel 25 (21, 23, 25) and 14
            // at 59.
            if (_subLevel % 2 == 1 || _subLevel > 50)
                if (_subLevel < 60)
                    boldSegments++;


            if (_subLevel == 20 || _subLevel == 40)
                boldSegments = 0;
        }
        else
            tutorialBug = true;

        #region FIX
        // The gene string stops growing once it reaches 60 letters.
        if (geneString != null && geneString.Length >= 60)
            tutorialBug = true;
        #endregion



        #region Цвет
        if (!quiet)
        {
            // The color whose per-level score is strictly above both others wins. For example, red
            // 8, green 5 and blue 2 switch to red and append 'r'.
            if (redScore > blueScore && redScore > greenScore)
            {
                SetRedColor();

                if (!tutorialBug)
                {
                    geneString += 'r';
                    geneRedCount++;
                }
            }
            else if (greenScore > blueScore && greenScore > redScore)
            {
                SetGreenColor();

                if (!tutorialBug)
                {
                    geneString += 'g';
                    geneGreenCount++;
                }

            }
            else if (blueScore > redScore && blueScore > greenScore)
            {
                SetBlueColor();

                if (!tutorialBug)
                {
                    geneString += 'b';
                    geneBlueCount++;
                }
            }
            else if (!tutorialBug)
            {
                // On a tie the look is left as it is, and a letter for the current color is
                // appended: 0 gives 'b', 1 gives 'r', and anything else gives 'g'.
                if (color == 0)
                {
                    geneString += 'b';
                    geneBlueCount++;
                }
                else if (color == 1)
                {
                    geneString += 'r';
                    geneRedCount++;
                }
                else
                {
                    geneString += 'g';
                    geneGreenCount++;
                }
            }

        }
        #endregion

        if (!quiet)
        {
            // Scores gathered before level 0 are discarded rather than added to the lifetime
            // totals.
            if (_subLevel > 0)
            {
                globalRedScore += redScore;
                globalGreenScore += greenScore;
                globalBlueScore += blueScore;
            }
            redScore = 0;
            greenScore = 0;
            blueScore = 0;

            adjustTail();

            tailEffect2();

            SetPerformanceParameters();
        }

        // Runs in both modes. The last chain element's trail is switched on, and both the head and
        // that element take the character's color texture, so the chain needs at least one element
        // with a "color" child.
        character.chain.chainElements[character.chain.chainElements.Length - 1].
                        GetComponent<TrailRenderer>().enabled = true;

        Transform colorTransform = transform.Find("color");
        colorTransform.GetComponent<Renderer>().material.mainTexture = character.colorTex;


        colorTransform = character.chain.chainElements[character.chain.chainElements.Length - 1].transform.Find("color");
        colorTransform.GetComponent<Renderer>().material.mainTexture = character.colorTex;
    }
    public void adjustTail()
    {
        parentChain = transform.parent.GetComponent<Chain>();
        adjuster.Adjust();

        // Trail length grows by 0.08 s per sublevel, held to 0.2–4 s: sublevel 10 gives 0.8, 1
        // gives 0.2 and 60 gives 4.
        tailTrail.time = _subLevel * 0.08f;

        if (tailTrail.time < 0.2f)
            tailTrail.time = 0.2f;
        else if (tailTrail.time > 4)
            tailTrail.time = 4;
    }


    public void tailEffect1(int mode)
    {
        // Flash color from a dim grey base: mode 0 raises blue and green to 2, mode 1 raises red
        // to 3, and mode 2 raises green to 2, all above the usual 0–1 range.
        Color tmpColor = new Color(0.2f, 0.2f, 0.2f, 1f);

        if (mode == 0)
        {
            tmpColor.b = 2f;
            tmpColor.g = 2f;
        }
        if (mode == 1)
        {
            tmpColor.r = 3f;
        }
        if (mode == 2)
        {
            tmpColor.g = 2f;
        }

        Color tmpColor2 = new Color(0, 0,0, 1);
        // The tint follows the dominant per-level score, with 0.3 added to one other channel; ties
        // give white.
        if (redScore > blueScore && redScore > greenScore)
        {
            tmpColor2 = Color.red;
            tmpColor2.g += 0.3f;
        }
        else if (greenScore > blueScore && greenScore > redScore)
        {
            tmpColor2 = Color.green;
            tmpColor2.r += 0.3f;
        }
        else if (blueScore > redScore && blueScore > greenScore)
        {
            tmpColor2 = Color.blue;
            tmpColor2.g += 0.3f;
        }
        else
            tmpColor2 = Color.white;

        StartCoroutine(tailEffect1Coroutine(tmpColor, tmpColor2));
    }

    public IEnumerator tailEffect1Coroutine(Color tmpColor, Color tmpColor2)
    {
        // Sweeps the chain one element every 0.3 s, flashing a pooled effect at each element and
        // tinting its color child and trail.
        foreach (ChainElement chainElement in parentChain.chainElements)
        {
            // Recomputed per element because the head moves during the sweep. Beyond 19 units
            // along z from the main camera, both colors drop to alpha 0.1.
            float distance = Mathf.Abs(transform.position.z - Camera.main.transform.position.z);

            if (distance > 19)
            {
                tmpColor.a = 0.1f;
                tmpColor2.a = 0.1f;
            }
            else
            {
                tmpColor.a = 1f;
                tmpColor2.a = 1f;
            }

            GameObject effect = chainFXrecycler.NextFree;
            effect.transform.position = chainElement.transform.position;
            effect.GetComponent<MyAlpha1>().endColor = tmpColor;
            chainElement.transform.Find("color").GetComponent<Renderer>().material.SetColor("_TintColor", tmpColor2);
            if (chainElement.GetComponent<TrailRenderer>())
                chainElement.GetComponent<TrailRenderer>().material.SetColor("_TintColor", tmpColor2);
            yield return new WaitForSeconds(0.3f);
            // Each effect is returned after its wait, so one sweep holds one pooled object at a
            // time.
            chainFXrecycler.freeObject(effect);
        }
    }

    public void tailEffect2()
    {
        // Spawned at the second chain element, so the chain needs at least two.
        Instantiate(chainFX2, parentChain.chainElements[1].transform.position, new Quaternion(0, 0, 0, 0));
    }

    public void SaveData()
    {
        // Nothing is written while the camera's LevelInformation marks a slot or main menu.
        LevelInformation li = Camera.main.GetComponent<LevelInformation>();
        if (li && li.slotMenu)
            return;
        if (li && li.mainMenu)
            return;

        // Gene counts are not stored; Start rebuilds them from the gene string and replays levels
        // up to this sublevel.
        _saver.SetLevel(_subLevel);

        _saver.SetRed(redScore);
        _saver.SetGreen(greenScore);
        _saver.SetBlue(blueScore);

        // save and restore for global DNA // global statistic
        _saver.SetGlobalRed(globalRedScore);
        _saver.SetGlobalGreen(globalGreenScore);
        _saver.SetGlobalBlue(globalBlueScore);

        // tail color
        _saver.SetColor(color);

        // Gene string, gene counters
        _saver.SetGene(geneString);

        _saver.SetAchivments();

        // The completed-level record is stored as text, and OnLevelWasLoaded parses it back
        // through LevelCompleteSaver.
        _saver.SetLevels(completedLevel.ToString());

        // Теперь сейвим
        _saver.SavePrefs();
    }

    public void ResetData()
    {
        _saver.ClearSlot();
    }


    public void OnApplicationQuit()
    {

    }

    public void OnApplicationPause()
    {

    }

    public void goUpIfIsCharacter()
    {
        if (character)
            character.goShallower();
    }

    private void Stage()
    {
    }

    private void Achivments()
    {
    }

    public void SetPerformanceParameters()
    {

        // Menus get fixed movement values and skip the growth formulas.
        if (mainMenu)
        {
            character.maxSpeed = 5;
            character.acceleration = 5;
            character.brakes = 5;
            character.turningSpeed = 6;
			return;
        }
        if (slotsMenu)
        {
			character.maxSpeed = 20;
			character.acceleration = 15;
			character.brakes = 30;
			character.turningSpeed = 6;
			return;
        }


        // The sublevel and gene counts are capped at 60 from above only, so sublevel -1 still
        // feeds the formula.
        int trueSubLevel = _subLevel;
        if (trueSubLevel > 60)
            trueSubLevel = 60;

        int speedLevel = geneRedCount;
        if (speedLevel > 60)
            speedLevel = 60;
        int omnomnomLevel = geneGreenCount;
        if (omnomnomLevel > 60)
            omnomnomLevel = 60;
        int agilityLevel = geneBlueCount;
        if (agilityLevel > 60)
            agilityLevel = 60;


        // Linear growth over 60 steps. Max speed rises from 6.375 to 10.5 with the sublevel (30
        // gives 8.4375), turning speed from 2.5 to 8 with blue letters (12 give 3.6), and the eat
        // cooldown falls from 0.8 to 0.2 with green letters (30 give 0.5). Acceleration uses the
        // red count, but both of its ends are 3, so it stays 3.
        character.maxSpeed = (developmentMaxSpeedMax - developmentMaxSpeedMin) / 60 * trueSubLevel + developmentMaxSpeedMin;
        character.acceleration = (developmentAccelerationMax - developmentAccelerationMin) / 60 * speedLevel + developmentAccelerationMin;
        character.turningSpeed = (developmentAgilityMax - developmentAgilityMin) / 60 * agilityLevel + developmentAgilityMin;
        eatCooldownDuration = (developmentOmnomnomMax - developmentOmnomnomMin) / 60 * omnomnomLevel + developmentOmnomnomMin;


		// Scene 6 gets stronger brakes.
		if (Application.loadedLevel == 6) {
			character.brakes = 10;
		} else {
			character.brakes = 5;
		}


        // Green color always gets the shortest eat cooldown, whatever the gene count.
        if (color == 2)
            eatCooldownDuration = developmentOmnomnomMax;
    }

    private void SetWings()
    {
        int tailWingsType = -1;
        int headWingsType = -1;
        int middleWingsType = -1;

        // Wing tiers by sublevel: tail wings appear from 5, head wings from 10 and middle wings
        // from 15. Each set moves to tier 1 twenty sublevels later and to tier 2 at 45. A value of
        // -1 leaves that set as it is.
        if (_subLevel < 5)
            tailWingsType = -1;
        else if (_subLevel < 25)
            tailWingsType = 0;
        else if (_subLevel < 45)
            tailWingsType = 1;
        else
            tailWingsType = 2;

        if (_subLevel < 10)
            headWingsType = -1;
        else if (_subLevel < 30)
            headWingsType = 0;
        else if (_subLevel < 45)
            headWingsType = 1;
        else
            headWingsType = 2;

        if (_subLevel < 15)
            middleWingsType = -1;
        else if (_subLevel < 35)
            middleWingsType = 0;
        else if (_subLevel < 45)
            middleWingsType = 1;
        else
            middleWingsType = 2;

        GameObject[] tailWingss;
        GameObject[] headWingss;
        GameObject[] middleWingss;

        // Color 0 and any unknown code use the blue prefabs.
        switch (color)
        {
            case 0:
                tailWingss = tailWingsB;
                headWingss = headWingsB;
                middleWingss = middleWingsB;
                break;
            case 1:
                tailWingss = tailWingsR;
                headWingss = headWingsR;
                middleWingss = middleWingsR;
                break;
            case 2:
                tailWingss = tailWingsG;
                headWingss = headWingsG;
                middleWingss = middleWingsG;
                break;
            default:
                tailWingss = tailWingsB;
                headWingss = headWingsB;
                middleWingss = middleWingsB;
                break;
        }


        // An existing wing object in the same slot is destroyed before the new one is parented
        // under characterTail and stored on the chain. _wAdjuster ends up on the last one made.
        if (tailWingsType >= 0)
        {
            if (parentChain.tailWings)
                Destroy(parentChain.tailWings.gameObject);
            GameObject wings = Instantiate(tailWingss[tailWingsType]);
            wings.transform.parent = characterTail;
            parentChain.tailWings = wings.transform;
            _wAdjuster = wings.GetComponent<WingsAdjuster>();
        }

        if (headWingsType >= 0)
        {
            if (parentChain.headWings)
                Destroy(parentChain.headWings.gameObject);
            GameObject wings = Instantiate(headWingss[headWingsType]);
            wings.transform.parent = characterTail;
            parentChain.headWings = wings.transform;
            _wAdjuster = wings.GetComponent<WingsAdjuster>();
        }

        if (middleWingsType >= 0)
        {
            if (parentChain.middleWings)
                Destroy(parentChain.middleWings.gameObject);
            GameObject wings = Instantiate(middleWingss[middleWingsType]);
            wings.transform.parent = characterTail;
            parentChain.middleWings = wings.transform;
            _wAdjuster = wings.GetComponent<WingsAdjuster>();
        }
    }

    private void CreateSegment()
    {
        int count = 0;
        GameObject[] headTail;

        GameObject[] realBoldSegment;

        GameObject[] realSegment;

        switch (color)
        {
            case 0:
                headTail = levelHeadB;
                realBoldSegment = levelBoldSegmentB;
                realSegment = levelSegmentB;
                break;
            case 1:
                headTail = levelHeadR;
                realBoldSegment = levelBoldSegmentR;
                realSegment = levelSegmentR;
                break;
            case 2:
                headTail = levelHeadG;
                realBoldSegment = levelBoldSegmentG;
                realSegment = levelSegmentG;
                break;
            default:
                headTail = levelHeadB;
                realBoldSegment = levelBoldSegmentB;
                realSegment = levelSegmentB;
                break;
        }

        // Prefab tier from playerLevel: 1 gives 0, 2 gives 1, and 3 and 4 share 2.
        int prefabIndex = playerLevel - 1;
        if (prefabIndex >= 3)
            prefabIndex = 2;

        foreach (ChainElement chainElement in parentChain.chainElements)
        {
            // The element named "Tail 0" gets a new head, which also becomes headAnimation, and
            // the old head's scale is carried over.
            if (chainElement.name == "Tail 0")
            {
                GameObject oldHead = chainElement.transform.Find("headLR").gameObject;
                GameObject head = Instantiate(headTail[prefabIndex], chainElement.transform.position, chainElement.transform.rotation);
                head.transform.parent = chainElement.transform;
                head.name = "headLR";
                headAnimation = head;
                head.transform.localScale = oldHead.transform.localScale;

                Destroy(oldHead);
            }
            else
            {
                GameObject oldSegment = chainElement.transform.Find("segment").gameObject;

                GameObject segment;

                // count includes the head element, so when the head comes first, the boldSegments
                // elements right after it are bold.
                if (count <= boldSegments)
                {
                    segment = Instantiate(realBoldSegment[prefabIndex], chainElement.transform.position, chainElement.transform.rotation);
                }
                else
                {
                    segment = Instantiate(realSegment[prefabIndex], chainElement.transform.position, chainElement.transform.rotation);
                }

                segment.transform.parent = chainElement.transform;
                segment.name = "segment";
                segment.transform.localScale = oldSegment.transform.localScale;
                segment.transform.rotation = oldSegment.transform.rotation;

                Destroy(oldSegment);
            }
            count++;
        }
    }
    /// <summary>
    /// Sets the red color.
    /// </summary>
    private void SetRedColor()
    {
        // The color code is set before SetWings and CreateSegment because both pick their prefabs
        // by it.
        color = 1;
        SetWings();
        CreateSegment();
    }
    /// <summary>
    /// Sets the green color.
    /// </summary>
    private void SetGreenColor()
    {
        color = 2;
        SetWings();
        CreateSegment();
    }
    /// <summary>
    /// Sets the blue color.
    /// </summary>
    private void SetBlueColor()
    {
        color = 0;
        SetWings();
        CreateSegment();
    }
}

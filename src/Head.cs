/*
 * Tracks the player creature's current-level color scores, its experience sub-level and a gene
 * string of 'r', 'g' and 'b' letters, and turns them into the creature's look and movement stats.
 * Start reloads all of this from Saver and replays LevelUp quietly up to the saved level to
 * rebuild the chain, then counts the gene letters and calls SetPerformanceParameters. Update
 * compares the summed scores against nextLevelPoints and calls LevelUp. LevelUp picks the dominant
 * color, appends a gene letter, folds the scores into the global totals and rebuilds wings and
 * segments through SetRedColor, SetGreenColor or SetBlueColor. SaveData writes the state back,
 * including LevelCompleteSaver's '+'-joined list of 16 completion flags.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelCompleteSaver
{
	/// <summary>
	/// The 16 is only the initial capacity; the list starts empty and each constructor fills it to
	/// 16 entries.
	/// </summary>
	public List<bool> completedLevel = new List<bool>( 16 );

	public LevelCompleteSaver()
	{
		// Exactly 16 false entries, so indexes 0 to 15 are valid.
		for( int i = 0; i < 16; i++ )
		{
			completedLevel.Add( false );
		}
	}
		

	public LevelCompleteSaver( string data )
	{
		FromString( data );
	}

	/// <summary>
	/// Each flag is followed by '+', so with the first flag true the string starts "True+False+"
	/// and ends with '+'. Split in FromString then yields 17 parts, and its 16-step loop ignores
	/// the trailing empty one.
	/// </summary>
	public override string ToString()
	{
		string rez = string.Empty;
		for( int i = 0; i < 16; i++ )
		{
			rez += completedLevel[i].ToString() + "+";
		}
		return rez;
	}

	/// <summary>
	/// Always adds exactly 16 entries. Parts past the end of the input become false, and a part
	/// Convert.ToBoolean cannot parse (it takes "True" or "False" in any case) is logged and also
	/// stored as false. A null data string throws at Split.
	/// </summary>
	private void FromString( string data )
	{
		string[] spl = data.Split( '+' );


		for( int i = 0; i < 16; i++ )
		{
			if( i < spl.Length )
			{
				bool completed = false;
				try
				{
					completed = Convert.ToBoolean( spl[i] );
				}
				catch( Exception ex )
				{
					Debug.LogException( ex );
				}
				completedLevel.Add( completed );
			}
			else
			{
				completedLevel.Add( false );
			}
		}
	}

	/// <summary>
	/// levelNum must be 0 to 15, or the List indexer throws ArgumentOutOfRangeException.
	/// </summary>
	public void LevelComplete( int levelNum, bool complete = true )
	{
		completedLevel[levelNum] = complete;
	}

	public bool IsLevelCompleted( int levelNum )
	{
		return completedLevel[levelNum];
	}
}



public class Head : MonoBehaviour
{
	private Transform characterTail;
	private Saver _saver;
	public bool stage4achieved;

	public Character character;
	public string geneString;
	public PhysicsObject physicsObject;

	public GameObject headAnimation;

	public ChainElement tailPrefab;
	public TailAdjuster adjuster;

	public Chain parentChain;

	public TrailRenderer tailTrail;

	/// <summary>
	/// Seconds left before the head may eat again; CanIEat is true once it reaches zero, and Update
	/// counts it down.
	/// </summary>
	private float omnomnomCooldown;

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

	public int expHack = 1;





	/// <summary>
	/// The global totals absorb the current-level scores at each non-quiet LevelUp, which then
	/// zeroes the three current scores.
	/// </summary>
	public int globalRedScore = 0;
	public int globalBlueScore = 0;
	public int globalGreenScore = 0;
	public int redScore = 0;
	public int blueScore = 0;
	public int greenScore = 0;
	/// <summary>
	/// 0 is blue, 1 is red and 2 is green, matching SetBlueColor, SetRedColor, SetGreenColor and
	/// the switches in SetWings and CreateSegment.
	/// </summary>
	public int color = 0;

	public GameObject chainFX;
	private ObjectRecycler chainFXrecycler;
	public GameObject chainFX2;
	public GameObject dmgFX;
	public ParticleEmitter flowFX;
	public GameObject dmgSFX;

	public LevelCompleteSaver completedLevel;


	/// <summary>
	/// Gene count minus 4, clamped to 0..20: six 'r' letters give 2, three give 0, thirty give 20.
	/// Level 1 is reached with the fifth letter, which LevelUp announces.
	/// </summary>
	public int redSpecialAbilityLevel
	{
		get
		{
			int level =
				geneRedCount
				-
				4
			;
			if( level < 0 )
			{
				level = 0;
			}
			if( level > 20 )
			{
				level = 20;
			}
			return level;
		}
	}

	/// <summary>
	/// Same rule as the red level, applied to the 'g' count.
	/// </summary>
	public int greenSpecialAbilityLevel
	{
		get
		{
			int level =
				geneGreenCount
				-
				4
			;
			if( level < 0 )
			{
				level = 0;
			}
			if( level > 20 )
			{
				level = 20;
			}
			return level;
		}
	}

	/// <summary>
	/// Same rule as the red level, applied to the 'b' count.
	/// </summary>
	public int blueSpecialAbilityLevel
	{
		get
		{
			int level =
				geneBlueCount
				-
				4
			;
			if( level < 0 )
			{
				level = 0;
			}
			if( level > 20 )
			{
				level = 20;
			}
			return level;
		}
	}

	/// <summary>
	/// -1 means no level reached yet; the first LevelUp call makes it 0.
	/// </summary>
	private int _subLevel = -1;

	public int subLevel
	{
		get
		{
			return _subLevel;
		}
	}

	/// <summary>
	/// Stages span 20 sub-levels each: -1 gives 0, 0..19 give 1, 20..39 give 2, 40..59 give 3, and
	/// 60 and above give 4.
	/// </summary>
	public int playerLevel
	{
		get
		{
			if( _subLevel < 0 )
			{
				return 0;
			}
			if( _subLevel < 20 )
			{
				return 1;
			}
			if( _subLevel < 40 )
			{
				return 2;
			}
			if( _subLevel < 60 )
			{
				return 3;
			}
			return 4;
		}
	}





	private int geneRedCount = 0;
	private int geneGreenCount = 0;
	private int geneBlueCount = 0;

	/// <summary>
	/// The summed current scores must reach this value. At sub-level 0, exp(0.065) * 16.8 ≈ 17.93,
	/// truncated to 17; at sub-level 19, exp(1.3) * 16.8 ≈ 61.6, truncated to 61.
	/// </summary>
	public int nextLevelPoints
	{
		get
		{
			return (int)(Mathf.Exp( 0.065f * (_subLevel + 1) ) * 16.8);
		}
	}

	/// <summary>
	/// Count of segments drawn bold by CreateSegment; LevelUp resets it at sub-levels 20 and 40.
	/// </summary>
	int boldSegments = 0;

	public int boldSegment
	{
		get
		{
			return boldSegments;
		}
	}

	public float eatCooldownDuration = 1.0f;


	/// <summary>
	/// Sum of all six global and current scores, computed as int and then widened to long.
	/// </summary>
	public long globalScore
	{
		get
		{
			return globalBlueScore + globalGreenScore + globalRedScore + + blueScore + greenScore + redScore;
		}
	}


	public bool newGame = false;
	public static Head instance = null;

	public bool CanIEat()
	{
		return omnomnomCooldown <= 0;
	}

	bool slotsMenu = false;
	bool mainMenu = false;

	/// <summary>
	/// Scene 2 marks the slots menu and scene 3 the main menu, and SetPerformanceParameters gives
	/// these fixed stats. Outside the slots scene the completion flags are reloaded, and an empty
	/// saved string yields all false.
	/// </summary>
	public void OnLevelWasLoaded( int level )
	{
		if( level == 2 )
		{
			slotsMenu = true;
			mainMenu = false;
		}
		else if( level == 3 )
		{
			slotsMenu = false;
			mainMenu = true;
		}
		else//other
		{
			slotsMenu = false;
			mainMenu = false;
		}

		if( level != 2 )
		{
			_saver = Saver.Instance;
			LevelInformation li = LevelInformation.instance;
			if( li && li.mainMenu )
			{
				_saver.GetAchivments();
			}

			string levelsData = _saver.GetLevels();
			if( levelsData == string.Empty )
			{
				completedLevel = new LevelCompleteSaver();
			}
			else
			{
				completedLevel = new LevelCompleteSaver( levelsData );
			}
		}

		// With newGame set, Start reruns and reloads everything from the save.
		if( newGame )
		{
			Start();
			newGame = false;
		}

		// The flags are preset to stages already reached, so Stage only announces stages reached
		// from now on.
		stage1 = playerLevel >=1 ;
		stage2 = playerLevel >=2 ;
		stage3 = playerLevel >=3 ;
	}

	GameObject greenEatFX;
	MeshRenderer greenEatFXMeshRenderer;

	bool stage1;
	bool stage2;
	bool stage3;

	bool sp10;
	bool sp50;
	bool sp100;

	public void Start()
	{
		omnomnomCooldown = 0f;

		geneRedCount = 0;
		geneGreenCount = 0;
		geneBlueCount = 0;
		// Created once and kept when Start reruns for a new game.
		if( chainFXrecycler == null )
			chainFXrecycler = new ObjectRecycler( chainFX, 5, new Quaternion( 0, 0, 0, 0 ), transform.parent.parent );

		if( !_saver ) 
			_saver = Saver.Instance;

		greenEatFX = GameObject.Find( "greenEatFX" );
		if( greenEatFX )
		{
			greenEatFXMeshRenderer = greenEatFX.GetComponent<MeshRenderer>();
		}


		boldSegments = 0;
		// Points the static instance at the first Head found in the scene.
		instance = GameObject.FindObjectOfType( typeof( Head ) ) as Head;

		character = physicsObject as Character;

		characterTail = GameObject.Find( "Character Tail" ).transform;

		if( character )
		{
			int level = _saver.GetLevel();
			redScore = _saver.GetRed();
			greenScore = _saver.GetGreen();
			blueScore = _saver.GetBlue();

			globalRedScore = _saver.GetGlobalRed();
			globalGreenScore = _saver.GetGlobalGreen();
			globalBlueScore = _saver.GetGlobalBlue();

			if( _saver.GetStage4() > 0 )
				stage4achieved = true;
			else
				stage4achieved = false;
			color = _saver.GetColor();
			geneString = _saver.GetGene();

			// The loop runs level + 1 times. A saved level of 3 gives four quiet calls moving
			// _subLevel from -1 to 3, adding chain elements at 0 and 2 and bold segments at 1 and
			// 3. It plays no sound, sends no notification, leaves the gene string and scores
			// unchanged and does not recolor.
			_subLevel = -1;
			for( int i = -1; i < level; i++ )
			{
				LevelUp( true );
			}

			// The gene counts come only from the saved string, because quiet LevelUp calls never
			// add letters; characters other than r, g and b are ignored.
			char[] geneChars = geneString.ToCharArray();
			for( int i = 0; i < geneString.Length; i++ )
			{
				if( geneChars[i] == 'r' )
				{
					geneRedCount++;
				}
				else if( geneChars[i] == 'g' )
				{
					geneGreenCount++;
				}
				else if( geneChars[i] == 'b' )
				{
					geneBlueCount++;
				}
			}

			// Runs after counting, because acceleration, turning and eat cooldown depend on the
			// gene counts.
			SetPerformanceParameters();
		}

		GetComponent<Rigidbody>().freezeRotation = true;
		// Turns collisions between layers 8 and 9 back on.
		Physics.IgnoreLayerCollision( 8, 9, false );

		// Runs only if at least one level was replayed; rebuilds wings and segments for the saved
		// color, then sizes the tail.
		if( _subLevel >= 0 )
		{
			if( color == 0 )
				SetBlueColor();
			else if( color == 1 )
				SetRedColor();
			else if( color == 2 )
				SetGreenColor();
			adjustTail();
		}
	}


	bool serchCylinder = true;
	Cylinder bossCylinder;
	WingsAdjuster _wAdjuster;
	void Update()
	{
		if( Saver.isDeveloper && Input.GetKeyDown( KeyCode.BackQuote ) )
		{
			Debug.Log( "LEVEL UP" );
			LevelUp( false );
		}

		if( tailTrail != null )
		{
			// Trail alpha follows speed: a speed of 10 gives 0.5.
			Color c = tailTrail.material.GetColor( "_TintColor" );
			c.a = Character.instance.speed * 0.05f;
			tailTrail.material.SetColor( "_TintColor", c );
		}

		// The cylinder is looked up once. If the character has none at the first check, searching
		// stops for the rest of this object's life.
		if( !bossCylinder )
		{
			if( character )
			{
				if( serchCylinder )
				{
					if( !character.cylinder )
						serchCylinder = false;
					bossCylinder = character.cylinder;
				}
			}
		}
		// Scores are clamped at zero, since other code may subtract from them.
		if( redScore < 0 )
			redScore = 0;
		if( greenScore < 0 )
			greenScore = 0;
		if( blueScore < 0 )
			blueScore = 0;

		// When the cooldown passes below zero, it plays attack2 and then queues idle.
		if( omnomnomCooldown > 0 )
		{
			omnomnomCooldown -= Time.deltaTime;
			if( omnomnomCooldown < 0 )
			{
				omnomnomCooldown = 0;
				if( headAnimation )
				{
					headAnimation.GetComponent<Animation>().CrossFade( "attack2", 0.01f );
					headAnimation.GetComponent<Animation>().CrossFadeQueued( "idle", 0.01f );
				}
			}
		}

		// The positive-sum check stops a level-up while all scores are zero. The non-quiet LevelUp
		// zeroes the scores, so each threshold triggers once.
		if( redScore + blueScore + greenScore >= nextLevelPoints && redScore + blueScore + greenScore > 0 )
		{
			LevelUp();
			if( headAnimation )
			{
				headAnimation.GetComponent<Animation>().CrossFade( "attack", 0.01f );
			}
		}

		// Flow particles are emitted only above speed 5.
		if(physicsObject.speed <= 5)
			flowFX.emit = false;
		else
			flowFX.emit = true;

		Achievments();
		Stage();
	}

	/// <summary>
	/// Plays the bite animation and starts the cooldown that makes CanIEat false.
	/// </summary>
	public void eatFX()
	{
		if( headAnimation )
		{
			headAnimation.GetComponent<Animation>().CrossFade( "attack", 0.01f );
		}

		omnomnomCooldown = eatCooldownDuration;
	}

	/// <summary>
	/// Trigger contacts are handed to CollisionFunction along with this head.
	/// </summary>
	public void OnTriggerEnter( Collider otherCollider )
	{
		CollisionFunction.OnCollision( this, otherCollider );
	}

	public void SetEatCooldown()
	{
		omnomnomCooldown = eatCooldownDuration;
	}

	public void WingsAdjuster()
	{
		if( _wAdjuster )
		{
			_wAdjuster.Adjust();
		}
	}

	/// <summary>
	/// True while the character changes level with no cylinder assigned.
	/// </summary>
	public bool AmIChangingLevelOnNotBosLevel()
	{
		return character.isChangingLevel() && character.cylinder == null;
	}

	public void eatMeFX()
	{
		Instantiate( dmgFX, transform.position, Quaternion.identity );
		dmgSFX.GetComponent<AudioSource>().Play();
		character.goShallower();
	}

	/// <summary>
	/// Appends a fresh tail element to the Chain on this object's parent.
	/// </summary>
	public void addChain()
	{
		ChainElement tempChain = Instantiate( tailPrefab ) as ChainElement;
		parentChain = transform.parent.GetComponent<Chain>();
		parentChain.AddChainElement( tempChain );
	}

	public void LevelUp()
	{
		LevelUp( false );
	}

	/// <summary>
	/// quiet is used for replay from a save. In a tutorial, only the first call advances the
	/// sub-level; later ones only recolor. isNoob suppresses the gene letter on the call from -1 to
	/// 0, in blocked tutorial calls, and once the gene string holds 100 letters, which caps its
	/// length.
	/// </summary>
	public void LevelUp( bool quiet )
	{
		if( !quiet )
		{
			GetComponent<AudioSource>().Play();
			if( Notification.instance )
			{
				if( LevelInformation.instance && LevelInformation.instance.tutorial )
				{

				}
				else
				{
					Notification.instance.NewNotification( Dict.GetFromDictionary( "Level" ), 2 );
				}
			}
		}

		if( greenEatFXMeshRenderer && greenEatFXMeshRenderer.enabled )
		{
			greenEatFXMeshRenderer.enabled = false;
		}

		bool isNoob = false;

		LevelInformation li = LevelInformation.instance;

		if( quiet || _subLevel == -1 || !li || !li.tutorial )
		{
			if( _subLevel == -1 )
				isNoob = true;
			_subLevel++;

			// The chain grows on even sub-levels 0 through 50, giving up to 26 added elements.
			if( _subLevel % 2 == 0 && _subLevel <= 50 )
			{
				addChain();
			}

			// A bold segment is added on odd sub-levels below 60 and on every sub-level from 51 to
			// 59. At 20 and 40 the count is reset after this, so sub-level 21 starts again at 1.
			if( _subLevel % 2 == 1 || _subLevel > 50 )
			{
				if( _subLevel < 60 )
					boldSegments++;

			}
			if( _subLevel == 20 || _subLevel == 40 )
				boldSegments = 0;

			// Reached only in live play with the expansion flag set; replay takes it from the
			// saved value instead.
			if( !quiet && DLCManager.instance.dlcSparkleExpansion && _subLevel >= 60 )
			{
				stage4achieved = true;
			}
		}
		else
		{
			isNoob = true;
		}
		if( geneString != null && geneString.Length >= 100 )
		{
			isNoob = true;
		}
		// The dominant color needs a strict majority of current scores and triggers a full rebuild
		// of wings and segments. On a tie, the visuals stay as they are and the letter follows the
		// current color.
		if( !quiet )
		{
			if( redScore > blueScore && redScore > greenScore )
			{
				SetRedColor();
				if( !isNoob )
				{
					geneString += "r";
					geneRedCount++;
				}
			}
			else if( greenScore > blueScore && greenScore > redScore )
			{
				SetGreenColor();
				if( !isNoob )
				{
					geneString += "g";
					geneGreenCount++;
				}
			}
			else if( blueScore > redScore && blueScore > greenScore )
			{
				SetBlueColor();
				if( !isNoob )
				{
					geneString += "b";
					geneBlueCount++;
				}
			}
			else
			{
				if( !isNoob )
				{
					if( color == 0 )
					{
						geneString += "b";
						geneBlueCount++;
					}
					else if( color == 1 )
					{
						geneString += "r";
						geneRedCount++;
					}
					else
					{
						geneString += "g";
						geneGreenCount++;
					}
				}
			}
		}

		// Scores are added to the global totals except on the very first level-up, to sub-level 0,
		// and are then zeroed.
		if( !quiet )
		{
			if( _subLevel > 0 )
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
			// Each ability message fires when that color's ability level is exactly 1 and it is
			// the current color.
			if( Notification.instance )
			{
				if( redSpecialAbilityLevel == 1 && color == 1 )
				{
					Notification.instance.NewNotification( Dict.GetFromDictionary( "RedAbility" ), 2 );
				}
				if( greenSpecialAbilityLevel == 1 && color == 2 )
				{
					Notification.instance.NewNotification( Dict.GetFromDictionary( "GreenAbility" ), 2 );
				}
				if( blueSpecialAbilityLevel == 1 && color == 0 )
				{
					Notification.instance.NewNotification( Dict.GetFromDictionary( "BlueAbility" ), 2 );
				}
			}
		}

		// Needs a non-empty chain; the last element gets its trail, and both it and the head take
		// the character's color texture.
		character.chain.chainElements[character.chain.chainElements.Length - 1].GetComponent<TrailRenderer>().enabled = true;

		Transform colorTransform = transform.Find( "color" );
		colorTransform.gameObject.GetComponent<Renderer>().material.mainTexture = character.colorTex;
		colorTransform = character.chain.chainElements[character.chain.chainElements.Length - 1].transform.Find( "color" );
		colorTransform.gameObject.GetComponent<Renderer>().material.mainTexture = character.colorTex;
	}

	/// <summary>
	/// Trail time is sub-level × 0.08, clamped to 0.2..4: sub-level 10 gives 0.8, 1 gives 0.2 and
	/// 60 gives 4.
	/// </summary>
	public void adjustTail()
	{
		parentChain = transform.parent.GetComponent<Chain>();
		adjuster.Adjust();
		tailTrail.time = _subLevel * 0.08f;
		if( tailTrail.time < 0.2f )
			tailTrail.time = 0.2f;
		else if( tailTrail.time > 4f )
			tailTrail.time = 4f;
	}

	/// <summary>
	/// Mode 0 raises blue and green to 2, mode 1 raises red to 3, mode 2 raises green to 2, and any
	/// other mode keeps grey 0.2. The second color follows the strictly largest score, white on a
	/// tie.
	/// </summary>
	public void tailEffect1( int mode )
	{
		Color tmpColor = new Color( 0.2f, 0.2f, 0.2f, 1f );

		if( mode == 0 )
		{
			tmpColor.b = 2f;
			tmpColor.g = 2f;
		}

		if( mode == 1 )
		{
			tmpColor.r = 3f;
		}

		if( mode == 2 )
		{
			tmpColor.g = 2f;
		}

		Color tmpColor2 = new Color( 0, 0, 0, 1f );
		if( redScore > blueScore && redScore > greenScore )
		{
			tmpColor2 = Color.red;
			tmpColor2.g += 0.3f;
		}
		else if( greenScore > blueScore && greenScore > redScore )
		{
			tmpColor2 = Color.green;
			tmpColor2.r += 0.3f;
		}
		else if( blueScore > redScore && blueScore > greenScore )
		{
			tmpColor2 = Color.blue;
			tmpColor2.g += 0.3f;
		}
		else
		{
			tmpColor2 = Color.white;
		}
		StartCoroutine( tailEffect1Coroutine( tmpColor, tmpColor2 ) );
	}

	/// <summary>
	/// Walks the chain one element per 0.3 s, placing a pooled effect on each and tinting it. The
	/// pooled object is freed after the wait, so at most one is held at a time. Alpha drops to 0.1
	/// when the head is more than 19 units from the camera along z.
	/// </summary>
	public IEnumerator tailEffect1Coroutine( Color tmpColor, Color tmpColor2 )
	{
		foreach( ChainElement chainElement in parentChain.chainElements )
		{
			float distance = Mathf.Abs( transform.position.z - Camera.main.transform.position.z );
			if( distance > 19 )
			{
				tmpColor.a = 0.1f;
				tmpColor2.a = 0.1f;
			}
			else
			{
				tmpColor.a = 1;
				tmpColor2.a = 1;
			}

			GameObject effect = chainFXrecycler.NextFree;
			effect.transform.position = chainElement.transform.position;
			effect.GetComponent<MyAlpha1>().endColor = tmpColor;
			chainElement.transform.Find( "color" ).GetComponent<Renderer>().material.SetColor( "_TintColor", tmpColor2 );
			if( chainElement.GetComponent<TrailRenderer>() )
				chainElement.GetComponent<TrailRenderer>().material.SetColor( "_TintColor", tmpColor2 );
			yield return new WaitForSeconds( 0.3f );
			chainFXrecycler.freeObject( effect );
		}
	}

	/// <summary>
	/// Needs at least two chain elements, since it spawns at index 1.
	/// </summary>
	public void tailEffect2()
	{
		Instantiate( chainFX2, parentChain.chainElements[1].transform.position, new Quaternion( 0, 0, 0, 0 ) );
	}

	/// <summary>
	/// Skipped in menu scenes, where this object holds no game progress. SavePrefs comes last so
	/// every field written above is stored.
	/// </summary>
	public void SaveData()
	{
		LevelInformation li = Camera.main.GetComponent<LevelInformation>();

		if( li && li.slotMenu )
			return;
		if( li && li.mainMenu )
			return;
		_saver.SetLevel( _subLevel );
		_saver.SetRed( redScore );
		_saver.SetGreen( greenScore );
		_saver.SetBlue( blueScore );
		_saver.SetGlobalRed( globalRedScore );
		_saver.SetGlobalGreen( globalGreenScore );
		_saver.SetGlobalBlue( globalBlueScore );
		_saver.SetColor( color );
		_saver.SetGene( geneString );
		_saver.SetAchivments();

		_saver.SetLevels( completedLevel.ToString() );
		_saver.SetStage4( stage4achieved ? 1 : 0 );
		_saver.SavePrefs();
	}

	public void ResetData()
	{
		_saver.ClearSlot();
	}


	/// <summary>
	/// Saves whenever the application is paused.
	/// </summary>
	public void OnApplicationPause()
	{
		SaveData();
	}

	public void goUpIfIsCharacter()
	{
		if( character )
		{
			character.goShallower();
		}
	}

	/// <summary>
	/// Each stage message is shown once, guarded by its flag.
	/// </summary>
	void Stage()
	{
		if( playerLevel >= 1 && !stage1 )
		{
			stage1 = true;
			if( Notification.instance )
			{
				Notification.instance.NewNotification( Dict.GetFromDictionary( "Stage1" ), 2f );
			}
		}
		if( playerLevel >= 2 && !stage2 )
		{
			stage2 = true;
			if( Notification.instance )
			{
				Notification.instance.NewNotification( Dict.GetFromDictionary( "Stage2" ), 2f );
			}
		}
		if( playerLevel >= 3 && !stage3 )
		{
			stage3 = true;
			if( Notification.instance )
			{
				Notification.instance.NewNotification( Dict.GetFromDictionary( "Stage3" ), 2f );
			}
		}
	}

	/// <summary>
	/// Achievements are reported only in scenes after index 5, and again on every frame while their
	/// conditions hold.
	/// </summary>
	void Achievments()
	{
		if( Application.loadedLevel <= 5 )
			return;
		if( globalScore >= 10 )
		{
			AchievementsForGC.instance.reportLocalAchive( AchievementID._10Spices );
			sp10 = true;
		}
		if( globalScore >= 50 )
		{
			AchievementsForGC.instance.reportLocalAchive( AchievementID._50Speces );
			sp50 = true;
		}
		if( globalScore >= 100 )
		{
			AchievementsForGC.instance.reportLocalAchive( AchievementID._100Speces );
			sp100 = true;
		}
		if( globalRedScore > 0 && globalBlueScore > 0 && globalGreenScore > 0 )
		{
			AchievementsForGC.instance.reportLocalAchive( AchievementID.ElementMaster );
		}
		if( playerLevel >= 1 )
		{
			AchievementsForGC.instance.reportLocalAchive( AchievementID.Stage1 );
		}
		if( playerLevel >= 2 )
		{
			AchievementsForGC.instance.reportLocalAchive( AchievementID.Stage2 );
		}
		if( playerLevel >= 3 )
		{
			AchievementsForGC.instance.reportLocalAchive( AchievementID.Stage3 );
		}
		if( playerLevel >= 4 )
		{
			AchievementsForGC.instance.reportLocalAchive( AchievementID.StageMaster );
		}
	}
	/// <summary>
	/// Each min/max pair is spread linearly over 60 levels; acceleration uses the same bound twice,
	/// so it stays at 3.
	/// </summary>
	private float developmentMaxSpeedMin = 6.375f;
	private float developmentMaxSpeedMax = 10.5f;

	private float developmentAccelerationMin = 3;
	private float developmentAccelerationMax = 3;

	private float developmentAgilityMin = 2.5f;
	private float developmentAgilityMax = 8;

	private float developmentOmnomnomMin = 0.8f;
	private float developmentOmnomnomMax = 0.2f;
	/// <summary>
	/// Sub-level 30 gives a max speed of (10.5 - 6.375) / 60 × 30 + 6.375 = 8.4375. Thirty green
	/// letters give an eat cooldown of 0.8 - 0.6 / 60 × 30 = 0.5. The green color then overrides
	/// this cooldown to 0.2.
	/// </summary>
	public void SetPerformanceParameters()
	{
		if( mainMenu )
		{
			character.maxSpeed = 5;
			character.acceleration = 5;
			character.brakes = 5;
			character.turningSpeed = 6;
			return;
		}
		if( slotsMenu )
		{
			character.maxSpeed = 20;
			character.acceleration = 15;
			character.brakes = 30;
			character.turningSpeed = 6;
			return;
		}

		// Sub-level -1 is not clamped from below and gives a max speed slightly below the minimum:
		// 6.30625.
		int level = _subLevel;
		if( level > 60 )
		{
			level = 60;
		}
		int speedLevel = geneRedCount;
		if( speedLevel > 60 )
		{
			speedLevel = 60;
		}
		int omnomnomLevel = geneGreenCount;
		if( omnomnomLevel > 60 )
		{
			omnomnomLevel = 60;
		}
		int agilityLevel = geneBlueCount;
		if( agilityLevel > 60 )
		{
			agilityLevel = 60;
		}

		{
			character.maxSpeed = (developmentMaxSpeedMax - developmentMaxSpeedMin) / 60 * level + developmentMaxSpeedMin;
			character.acceleration = (developmentAccelerationMax - developmentAccelerationMin) / 60 * speedLevel + developmentAccelerationMin;
			character.turningSpeed = (developmentAgilityMax - developmentAgilityMin) / 60 * agilityLevel + developmentAgilityMin;
			eatCooldownDuration = (developmentOmnomnomMax - developmentOmnomnomMin) / 60 * omnomnomLevel + developmentOmnomnomMin;

			// Scene 6 gets stronger brakes.
			if( Application.loadedLevel == 6 )
			{
				character.brakes = 10;
			}
			else
			{
				character.brakes = 5;
			}

		}

		if( color == 2 )
		{
			eatCooldownDuration = developmentOmnomnomMax;
		}
	}

	/// <summary>
	/// Tail wings begin at sub-level 5 (tier 0), head wings at 10 and middle wings at 15; the next
	/// tiers follow at 25/30/35 and at 45. Tier 3 needs stage 4 and sub-level 60. At sub-level 27,
	/// the tail is tier 1, the head tier 0 and there are no middle wings.
	/// </summary>
	void SetWings()
	{
		int tailLevel = -1;
		int headLevel = -1;
		int middleLevel = -1;
		if( _subLevel < 5 )
		{

		}
		else if( _subLevel < 25 )
		{
			tailLevel = 0;
		}
		else if( _subLevel < 45 )
		{
			tailLevel = 1;
		}
		else
		{
			if( stage4achieved && _subLevel >= 60 )
			{
				tailLevel = 3;
			}
			else
			{
				tailLevel = 2;
			}
		}

		if( _subLevel < 10 )
		{

		}
		else if( _subLevel < 30 )
		{
			headLevel = 0;
		}
		else if( _subLevel < 45 )
		{
			headLevel = 1;
		}
		else
		{
			if( stage4achieved && _subLevel >= 60 )
			{
				headLevel = 3;
			}
			else
			{
				headLevel = 2;
			}
		}

		if( _subLevel < 15 )
		{

		}
		else if( _subLevel < 35 )
		{
			middleLevel = 0;
		}
		else if( _subLevel < 45 )
		{
			middleLevel = 1;
		}
		else
		{
			if( stage4achieved && _subLevel >= 60 )
			{
				middleLevel = 3;
			}
			else
			{
				middleLevel = 2;
			}
		}

		GameObject[] tailGos;
		GameObject[] headGos;
		GameObject[] middleGos;

		switch( color )
		{
			case 0:
				tailGos = tailWingsB;
				headGos = headWingsB;
				middleGos = middleWingsB;
				break;
			case 1:
				tailGos = tailWingsR;
				headGos = headWingsR;
				middleGos = middleWingsR;
				break;
			case 2:
				tailGos = tailWingsG;
				headGos = headWingsG;
				middleGos = middleWingsG;
				break;
			default:
				tailGos = tailWingsB;
				headGos = headWingsB;
				middleGos = middleWingsB;
				break;
		}





		// A new tier replaces the old object, parented under the character tail. _wAdjuster ends
		// up pointing at the last part created.
		if( tailLevel >= 0 )
		{
			if( parentChain.tailWings )
			{
				Destroy( parentChain.tailWings.gameObject );
			}
			GameObject go = Instantiate( tailGos[tailLevel] ) as GameObject;
			go.transform.parent = characterTail;
			parentChain.tailWings = go.transform;
			_wAdjuster = go.GetComponent<WingsAdjuster>();
		}
		if( headLevel >= 0 )
		{
			if( parentChain.headWings )
			{
				Destroy( parentChain.headWings.gameObject );
			}
			GameObject go = Instantiate( headGos[headLevel] ) as GameObject;
			go.transform.parent = characterTail;
			parentChain.headWings = go.transform;
			_wAdjuster = go.GetComponent<WingsAdjuster>();
		}
		if( middleLevel >= 0 )
		{
			if( parentChain.middleWings )
			{
				Destroy( parentChain.middleWings.gameObject );
			}
			GameObject go = Instantiate( middleGos[middleLevel] ) as GameObject;
			go.transform.parent = characterTail;
			parentChain.middleWings = go.transform;
			_wAdjuster = go.GetComponent<WingsAdjuster>();
		}
	}


	/// <summary>
	/// The stage index is playerLevel - 1, capped at 2 without stage 4, so it assumes a sub-level
	/// of at least 0. "Tail 0" gets a new "headLR" model and becomes headAnimation; every other
	/// element gets a new "segment" model.
	/// </summary>
	void CreateSegment()
	{
		int boldSegmentCounter = 0;
		GameObject[] headGameObjects;
		GameObject[] boldGameObjectsSegment;
		GameObject[] gameObjectsSegment;
		switch( color )
		{
			case 0:
				headGameObjects = levelHeadB;
				boldGameObjectsSegment = levelBoldSegmentB;
				gameObjectsSegment = levelSegmentB;
				break;
			case 1:
				headGameObjects = levelHeadR;
				boldGameObjectsSegment = levelBoldSegmentR;
				gameObjectsSegment = levelSegmentR;
				break;
			case 2:
				headGameObjects = levelHeadG;
				boldGameObjectsSegment = levelBoldSegmentG;
				gameObjectsSegment = levelSegmentG;
				break;
			default:
				headGameObjects = levelHeadB;
				boldGameObjectsSegment = levelBoldSegmentB;
				gameObjectsSegment = levelSegmentB;
				break;
		}



		int indexWithStage = playerLevel - 1;
		if( indexWithStage >= 3 && stage4achieved == false )
		{
			indexWithStage = 2;
		}

		foreach( ChainElement chainElement in parentChain.chainElements )
		{
			if( chainElement.name == "Tail 0" )
			{
				GameObject oldHead = chainElement.transform.Find( "headLR" ).gameObject;
				GameObject head = Instantiate( headGameObjects[indexWithStage], chainElement.transform.position, chainElement.transform.rotation ) as GameObject;
				head.transform.parent = chainElement.transform;
				head.name = "headLR";
				headAnimation = head;
				head.transform.localScale = oldHead.transform.localScale;
				Destroy( oldHead );

			}
			else
			{

				GameObject oldSegment = chainElement.transform.Find( "segment" ).gameObject;
				// The counter includes the head element, so with boldSegments 2 the elements
				// counted 0 to 2 qualify as bold.
				GameObject segment = Instantiate( 
					( ( boldSegmentCounter <= boldSegments ) ? boldGameObjectsSegment[indexWithStage] : gameObjectsSegment[indexWithStage] ),
					chainElement.transform.position,
					chainElement.transform.rotation ) as GameObject;
				segment.transform.parent = chainElement.transform;
				segment.name = "segment";
				segment.transform.localScale = oldSegment.transform.localScale;
				segment.transform.rotation = oldSegment.transform.rotation;
				Destroy( oldSegment );
			}
			boldSegmentCounter++;
		}
	}

	/// <summary>
	/// The color is set first, because SetWings and CreateSegment read it.
	/// </summary>
	private void SetRedColor()
	{
		color = 1;
		SetWings();
		CreateSegment();
	}

	private void SetGreenColor()
	{
		color = 2;
		SetWings();
		CreateSegment();
	}

	private void SetBlueColor()
	{
		color = 0;
		SetWings();
		CreateSegment();
	}
}

/*
 * Steers a creature through the water on top of PhysicsObject. Each frame Update sets the throttle
 * from the distance to the player. It then applies one movement mode in priority order (flee the
 * player during a flash, return to the spawn point, chase, wander), adds steering toward a herd
 * neighbour and ends with updatePhysics. Creatures marked isElement skip all of this and only run
 * physics. Two-level creatures first glide between two depth layers on local z and skip behaviour
 * while gliding. Kill lowers the level's colour counters, reports achievements, spawns the death
 * effect and destroys or disables the object.
 */
using UnityEngine;

/// <summary>
/// ReportAchievement maps only eleven of these values to an achievement ID; the rest, including
/// Other, report nothing.
/// </summary>
public enum SpecificSpecie { Other, Nebula, Jellyfish, GlowingSquid, GlassSquid, Squidtentacle, Fish, Malaria, Trucheon, GalacticFriend, Macrobes, LionMane, Skeleton, Phantom, Anemone, Bloodbelly, Hatchetfish, Squidworm, WentWest };

public class Specie : PhysicsObject
{
	public GameObject dieFX;
	public SpecificSpecie specificSpecie = SpecificSpecie.Other;
	
	// Behaviour
	public bool fearless = false;
	
	public float minActionTime = 1.0f;
	public float maxActionTime = 5.0f;
	
	public int minLevel; // level 2...8, school will not be created if player is lower
	
	/// <summary>
	/// Agressive forces full throttle and selects AgressiveMove in Update, and Neutral selects
	/// NeutralMove; any other value gets no move of its own, leaving only fleeing, return-to-spawn
	/// and herd steering.
	/// </summary>
	public State state = State.Neutral;
	/// <summary>
	/// Tutorial raises these on the surviving creatures when one of its tutorial creatures dies.
	/// </summary>
	public int redS, blueS, greenS, whiteS;
	
	/// <summary>
	/// Within this distance of the player the creature runs at full throttle and NeutralMove steers
	/// away from the player.
	/// </summary>
	public float seeCharacterDistance = 3.0f;
	public float relaxedThrottle = 0.1f;
	
	/// <summary>
	/// Once the creature is this far from spawnPoint and relaxed (or
	/// preferGoBackToSpawnpointToRunAway is set), returning takes precedence over chasing and
	/// wandering, though not over fleeing.
	/// </summary>
	public float goBackToSpawnPointDistance = 10.0f;
	public bool preferGoBackToSpawnpointToRunAway = false;
	
	public bool destroy = true; // [true] - destroy gameobject, [false] - disable gameobject
	
	public Specie[] eatFirst;
	public int spawnNewCount = 0;
	
	private float thr = 1.0f;
	private bool relaxed = false;
	
	private Vector3 spawnPoint;
	
	private Character character;
	private Cylinder cylinder;
	private Direction direction;
	/// <summary>
	/// Seconds left before NeutralMove picks a new direction; it starts at 0, so the first
	/// NeutralMove call picks one at once.
	/// </summary>
	private float thisActionTime;
	
	
	// two level creature
	public bool twoLevelCreature = false;
	public float twoLevelCreatureSwimMin = 5.0f; // swimming on one layer of seaplane until swim on other
	public float twoLevelCreatureSwimMax = 10.0f;
	/// <summary>
	/// Transition progress grows by this amount per second, so a full transition lasts
	/// 1/goDeepShallowSpeed seconds, e.g. 2 s at 0.5.
	/// </summary>
	public float goDeepShallowSpeed = 0.5f; // full way deep or shallow in goDeepShallowSpeed seconds
	
	/// <summary>
	/// Local z is 10*((levelShallower ? -1 : 0) + goDeep - goShallow). Resting deep gives 0. Going
	/// shallow runs goShallow from 0 to 1, so z moves from 0 to -10; then goShallow resets and
	/// levelShallower becomes true, keeping z at -10. Going deep runs from -10 back to 0. A nonzero
	/// goDeep or goShallow means a transition is in progress.
	/// </summary>
	private float goDeep = 0; // [0,1] - deep percented
	private float goShallow = 0; // [0,1] - shallow percented
	private bool levelShallower = false;
	
	private float timeToChangeLevel = 0;
	
	
	
	private HerdMember herdMember = null;
	
	
	public Specie parentSpecie = null;
	
	
	
	private void randomizeTimeToChangeLevel()
	{
		timeToChangeLevel = Random.Range(twoLevelCreatureSwimMin,twoLevelCreatureSwimMax);	
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		// init
		herdMember = GetComponent<HerdMember>();
		// Update reads this Character's position every frame, so one must exist in the scene when
		// Start runs.
		character = (Character)FindObjectOfType(typeof(Character));
		spawnPoint = transform.position;
		cylinder = FindObjectOfType(typeof(Cylinder)) as Cylinder;
		
		// two level creautre setatus
		if(twoLevelCreature)
		{
			randomizeTimeToChangeLevel();
		}
		
		
		// random element rotation
		if(isElement)
		{
			// Integer Random.Range excludes its upper bound, so each axis gets 0 to 358 degrees.
			transform.localRotation = Quaternion.Euler(Random.Range(0,359),Random.Range(0,359),Random.Range(0,359));
		}
	}
	
	
	/// <summary>
	/// Runs on every enable; starting the idle clip at a random point keeps the elements of one
	/// creature out of step.
	/// </summary>
	private void OnEnable()
	{
		// Chosing random frame in animation 
		if(isElement)
		{
			Animation myAnimation = GetComponentInChildren<Animation>();
			if( myAnimation!=null && myAnimation["idle"] != null )
			{
				myAnimation["idle"].normalizedTime = Random.value;
			}
		}
	}
	
	// Update is called once per frame
	protected virtual void Update ()
	{
		// logic and probability of behaviour
		
		if(isElement)
		{
			updatePhysics();
			return; // element is child, it will be controled by parent BIG par
		}
		
		// two level creature logic
		if(twoLevelCreature)
		{
			timeToChangeLevel -= Time.deltaTime;
			if(timeToChangeLevel < 0)
			{
				randomizeTimeToChangeLevel();
				// A tiny positive value starts the glide toward the other layer; the matching
				// branch below advances it in this same frame.
				if(levelShallower)
				{
					goDeep = 0.0001f;
				}
				else
				{
					goShallow = 0.0001f;
				}
			}
			
			if(goDeep>0)
			{
				speed = this.maxSpeed;
				
				goDeep += Time.deltaTime*goDeepShallowSpeed;
				if(goDeep>=1)
				{
					goDeep=0;
					levelShallower = false;
				}
				
				Vector3 locPos = transform.localPosition;
				locPos.z = 10*(((levelShallower ? -1:0) + goDeep)-goShallow);
				transform.localPosition = locPos;
				
				// The heading turns 2π·goDeepShallowSpeed radians per second for
				// 1/goDeepShallowSpeed seconds, which makes one full turn per transition; going
				// shallow turns the other way.
				this.angle += Time.deltaTime * 2 * Mathf.PI *goDeepShallowSpeed;

				// While gliding, behaviour selection and herd steering are skipped for the frame.
				updatePhysics();
				return;
			}
			
			if(goShallow>0)
			{
				speed = this.maxSpeed;
				
				goShallow += Time.deltaTime*goDeepShallowSpeed;
				if(goShallow>=1)
				{
					goShallow=0;
					levelShallower = true;
				}
				
				Vector3 locPos = transform.localPosition;
				locPos.z = 10*(((levelShallower ? -1:0) + goDeep)-goShallow);
				transform.localPosition = locPos;
				
				this.angle -= Time.deltaTime * 2 * Mathf.PI *goDeepShallowSpeed;

				updatePhysics();
				return;
			}
			
			// Between transitions z is pinned to the current layer: 0 when deep, -10 when shallow.
			Vector3 localPos = transform.localPosition;
			localPos.z = 10*(((levelShallower ? -1:0) + goDeep)-goShallow);
			transform.localPosition = localPos;
		}

		// Only single-layer creatures in a scene with no Cylinder are flattened back to local z 0.
		if ( ! cylinder && ! twoLevelCreature)
		{
			if (transform.position.z != 0)
			{
				Vector3 localPos = transform.localPosition;
				localPos.z = 0;
				transform.localPosition = localPos;
			}
		}
		
		// Aggressive creatures stay alert at any distance; others drop to relaxedThrottle when the
		// player is out of sight range.
		if(Vector3.Distance(character.transform.position, transform.position) < seeCharacterDistance || state == State.Agressive)
		{
			thr = 1;
			relaxed = false;
		}
		else
		{
			thr = relaxedThrottle;
			relaxed = true;
		}
		
		// A player flash makes non-fearless creatures flee before anything else; only one of these
		// four moves runs per frame.
		if(!fearless && Character.instance.flashEffect > 0.0f)
		{
			CowardlyMove();
		}
		else if((relaxed || preferGoBackToSpawnpointToRunAway) && Vector3.Distance(transform.position, spawnPoint) >= goBackToSpawnPointDistance)
		{
			GoBackToSpawnPointMove();
		}
		else if(state == State.Agressive)
		{
			AgressiveMove();
		}
		else if(state == State.Neutral)
		{
			NeutralMove();
		}
		
		// Herd steering runs after the chosen move and issues its own turn and full-throttle
		// accelerate in the same frame.
		if(herdMember && herdMember.neighbour)
		{
			HerdMove(herdMember.neighbour);
		}
		
		updatePhysics();
	}
	
	private void ChooseDirection()
	{
		// Picks one of the four Direction values.
		direction = (Direction)Random.Range(0, 4);
		// At full throttle (player near or state Agressive) a Stop pick becomes Forward, so an
		// alert creature does not halt.
		if(direction == Direction.Stop && thr>=1.0f)
			direction = Direction.Forward;
	}
	
	private void GoBackToSpawnPointMove()
	{
		// Headings are computed in the XY plane only. normalDirection is the velocity rotated 90°
		// counter-clockwise, so a positive dot with it means the target lies to the left.
		Vector2 requiredHeading = ((Vector2)spawnPoint-(Vector2)transform.position).normalized;
		Vector2 normalDirection;
	    normalDirection.x = -vel.y;
	    normalDirection.y = vel.x;
	    normalDirection.Normalize();
		// If the velocity is more than about 46° off the spawn direction (cosine below 0.7), the
		// creature slows to relaxedThrottle and sets haxFasterTurn; otherwise it swims at full
		// throttle.
		float vdot = Vector2.Dot(requiredHeading, vel.normalized);
		if(vdot < 0.7f)
		{
			accelerate(relaxedThrottle);
			haxFasterTurn = true;
		}
		else
		{
			accelerate(1.0f);
		}
		// behindTarget is true when the target lies ahead of the velocity. A lateral dot beyond
		// ±0.1 turns toward that side. With the target behind, any nonzero dot picks a side. A
		// target nearly straight ahead gets a plain proportional turn. Turn strength is dot*3,
		// e.g. dot 0.2 gives turnLeftTo(0.6). AgressiveMove, HerdMove and CowardlyMove use the
		// same rule.
		bool behindTarget = Vector2.Dot(requiredHeading, vel.normalized) > 0.0f;
		float dot = Vector2.Dot(requiredHeading, normalDirection);
		if ((dot > 0.1f) || (!behindTarget && dot > 0.0f))
		{
		  turnLeftTo(dot*3, requiredHeading);
		}
		else if ((dot < -0.1f) || (!behindTarget && dot < 0.0f))
		{
		  turnRightTo(dot*3, requiredHeading);
		}
	    else
	    {
		  turn(dot*3);
		}
	}
	
	private void NeutralMove()
	{
		thisActionTime -= Time.deltaTime;
		if(thisActionTime <= 0.0f)
		{
			// The new interval lies between minActionTime and maxActionTime: with 1 and 5 and
			// Random.value 0.5 it lasts 3 s.
			thisActionTime = Random.value * (maxActionTime - minActionTime) + minActionTime;
			ChooseDirection();
		}
		
		// Near the player the random direction is overridden to turn away. A player well to the
		// left (dot above 0.5) gives Right, and one well to the right gives Left. A creature
		// heading Forward with the player ahead turns Left.
		if(Vector3.Distance(character.transform.position, transform.position) < seeCharacterDistance)
		{
			Vector2 requiredHeading = ((Vector2)Character.instance.transform.position - (Vector2)transform.position).normalized;
			bool behindTarget = Vector2.Dot(requiredHeading, vel.normalized) > 0.0f;
			Vector2 normalDirection;
		    normalDirection.x = -vel.y;
		    normalDirection.y = vel.x;
		    normalDirection.Normalize();
			float dot = Vector2.Dot(requiredHeading, normalDirection);
			if(dot > 0.5f)
				direction = Direction.Right;
			else if(dot < -0.5f)
				direction = Direction.Left;
			if(behindTarget && direction == Direction.Forward)
				direction = Direction.Left;
		}
		
		// Left and Right map to turn(1) and turn(-1), matching the positive-is-left sign the
		// steering methods pass to turn.
		if(direction == Direction.Forward)
		{
			accelerate(thr);
			turn(0.0f);
		}
		else if(direction == Direction.Stop)
		{
			brake();
			turn(0.0f);
		}
		else if(direction == Direction.Left)
		{
			accelerate(thr);
			turn(1.0f);
		}
		else if(direction == Direction.Right)
		{
			accelerate(thr);
			turn(-1.0f);
		}

	}
	
	private void AgressiveMove()
	{
		// ugly fix for complicated two level predators
		if(Character.instance == null)
		{
			return;
		}

		// If the player is on a different z layer (more than 0.1 apart), the creature wanders
		// instead of chasing.
		if( Mathf.Abs(((Character.instance.transform.position-transform.position).z)) > 0.1f)
		{
			NeutralMove();
			return;
		}

		Vector2 requiredHeading = ((Vector2)Character.instance.transform.position - (Vector2)transform.position).normalized;
		
		Vector2 normalDirection;
	    normalDirection.x = -vel.y;
	    normalDirection.y = vel.x;
	    normalDirection.Normalize();
		bool behindTarget = Vector2.Dot(requiredHeading, vel.normalized) > 0.0f;
		
		float dot = Vector2.Dot(requiredHeading, normalDirection);
		if ((dot > 0.1f) || (!behindTarget && dot > 0.0f))
		{
		  turnLeftTo(dot*3, requiredHeading);
		}
		else if ((dot < -0.1f) || (!behindTarget && dot < 0.0f))
		{
		  turnRightTo(dot*3, requiredHeading);
		}
	    else
	    {
		  turn(dot*3);
		}
		accelerate(1);
	}
	
	/// <summary>
	/// Steers toward the herd neighbour's position with the shared steering rule, always at full
	/// throttle.
	/// </summary>
	private void HerdMove(HerdMember herdNeighbour)
	{
		Vector2 requiredHeading = ((Vector2)herdNeighbour.transform.position - (Vector2)transform.position).normalized;
		
		Vector2 normalDirection;
	    normalDirection.x = -vel.y;
	    normalDirection.y = vel.x;
	    normalDirection.Normalize();
		bool behindTarget = Vector2.Dot(requiredHeading, vel.normalized) > 0.0f;
		
		float dot = Vector2.Dot(requiredHeading, normalDirection);
		if ((dot > 0.1f) || (!behindTarget && dot > 0.0f))
		{
		  turnLeftTo(dot*3, requiredHeading);
		}
		else if ((dot < -0.1f) || (!behindTarget && dot < 0.0f))
		{
		  turnRightTo(dot*3, requiredHeading);
		}
	    else
	    {
		  turn(dot*3);
		}
		accelerate(1);
	}
	
	private void CowardlyMove()
	{
		// The direction to the player is negated, so the shared steering rule turns the creature
		// away at full throttle.
		Vector2 requiredHeading = -((Vector2)Character.instance.transform.position - (Vector2)transform.position).normalized;
		
		Vector2 normalDirection;
	    normalDirection.x = -vel.y;
	    normalDirection.y = vel.x;
	    normalDirection.Normalize();
		bool behindTarget = Vector2.Dot(requiredHeading, vel.normalized) > 0.0f;
		
		float dot = Vector2.Dot(requiredHeading, normalDirection);
		if ((dot > 0.1f) || (!behindTarget && dot > 0.0f))
		{
		  turnLeftTo(dot*3, requiredHeading);
		}
		else if ((dot < -0.1f) || (!behindTarget && dot < 0.0f))
		{
		  turnRightTo(dot*3, requiredHeading);
		}
	    else
	    {
		  turn(dot*3);
		}
		accelerate(1);
	}
	
	
	/// <summary>
	/// byPlayer marks a kill by the player: only then are the parent told and the achievement reported.
	/// Colour counters never go below zero.
	/// </summary>
	public virtual void Kill(bool byPlayer)
	{
		// Kills not made by the player still lower the colour counters and spawn the death effect.
		if(byPlayer && parentSpecie!=null)
		{
			parentSpecie.MarkPlayerKill();
		}
		if(LevelSpecieCounter.instance != null)
		{
			if(this.tag == "Green")
			{
				if(LevelSpecieCounter.instance.green > 0)
				{
					LevelSpecieCounter.instance.green--;
				}
			}
			else if(this.tag == "Red")
			{
				if(LevelSpecieCounter.instance.red > 0)
				{
					LevelSpecieCounter.instance.red--;
				}
			}
			else if(this.tag == "Blue")
			{
				if(LevelSpecieCounter.instance.blue > 0)
				{
					LevelSpecieCounter.instance.blue--;
				}
			}
		}
		
		if (byPlayer && AchievementsForGC.instance)
			ReportAchievement ();
		
		// dieFX must be assigned; the death effect's SpawnRemains, if it has one, receives
		// spawnNewCount.
		GameObject fx = (GameObject)Instantiate(dieFX, transform.position, Quaternion.identity);
		if(fx.GetComponent<SpawnRemains>() != null)
		{
			fx.GetComponent<SpawnRemains>().numberToSpawn = spawnNewCount;
		}
		
		if(destroy)
		{
			Destroy(this.gameObject);
		}
		else
		{
			// SetActiveRecursively(false) deactivates the object and all its children without
			// destroying it.
			gameObject.SetActiveRecursively(false);
		}
	}
	
	
	/// <summary>
	/// The parameterless form always counts as a player kill.
	/// </summary>
	public virtual void Kill()
	{
		Kill(true);
	}
	
	/// <summary>
	/// Called only when AchievementsForGC.instance exists; species without a listed branch report
	/// nothing.
	/// </summary>
	private void ReportAchievement() {
		
		if (specificSpecie == SpecificSpecie.Nebula)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.Nebula);

		else if (specificSpecie == SpecificSpecie.Jellyfish)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.JellyFish);

		else if (specificSpecie == SpecificSpecie.GlowingSquid)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.GlowingSquid);

		else if (specificSpecie == SpecificSpecie.GlassSquid)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.GlassSquid);

		else if (specificSpecie == SpecificSpecie.Skeleton)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.Skeleton);

		else if (specificSpecie == SpecificSpecie.Trucheon)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.Trucheon);

		else if (specificSpecie == SpecificSpecie.Phantom)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.Phantom);

		else if (specificSpecie == SpecificSpecie.Anemone)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.Anemone);

		else if (specificSpecie == SpecificSpecie.Malaria)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.Malaria);

		else if (specificSpecie == SpecificSpecie.Fish)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.Fish);

		else if (specificSpecie == SpecificSpecie.Bloodbelly)
			AchievementsForGC.instance.reportLocalAchive (AchievementID.Bloodbelly);
	}
	
	/// <summary>
	/// Empty hook, called on parentSpecie when one of its elements is killed by the player;
	/// SpecieBIG overrides it.
	/// </summary>
	public virtual void MarkPlayerKill() {}
}

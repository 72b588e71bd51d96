/*
 * Steers a computer-controlled rival across the 2D plane and moves it between depth layers along
 * z. Each frame, Update first picks a behaviour: a timed escape, a timed straight run, or chasing
 * a SpecieSmall target. It then either advances a dive or climb counter that sets z, or steers
 * toward followPoint while pushing out of nearby BigBelly rings. FixedUpdate refreshes the subset
 * of BigBelly objects close enough to matter, and Update, goDeeper and goShallower read only that
 * subset. Menu scenes skip the AI and run scripted motion, and a level load makes the next Update
 * look up scene singletons and start positions again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompetitiveAICharacter : PhysicsObjectWithChain{

	public bool move = true;

	private Vector2 followPoint;
	private Transform followColliderTransform;

	public Transform representation;

	/// <summary>
	/// Start replaces this with the list object held by Character.instance, so addBigBelly appends
	/// to that shared list.
	/// </summary>
	private List<BigBelly> bigBellies = new List<BigBelly>();
	/// <summary>
	/// Rebuilt by FixedUpdate at most once per currentBigBeliesUpdateRate seconds of real time.
	/// </summary>
	private List<BigBelly> currentBigBellies = new List<BigBelly>();	// bigbellies around character
	private float currentBigBeliesUpdateRate = 1f;
	private float lastBigBeliesUpdate;
	
	// transition between level
	private bool justOnce = true;
	/// <summary>
	/// goDeep and goShallow are progress counters: 0 means idle and any positive value means a dive
	/// or climb is running, so at most one transition runs at a time.
	/// </summary>
	private float goDeep;
	private float goDeepShallowSpeed = 1f;  // big effect on high velocity
	/// <summary>
	/// Number of 10-unit z steps a cylinder dive covers; diveTap and cancelDive overwrite it.
	/// </summary>
	private float goDeepDeepness = 3f;
	private float goShallow;
	/// <summary>
	/// OnLevelWasLoaded sets this to 70 or 140 on every scene load.
	/// </summary>
	public float goBackToCenterDistance = 140f;
	
	// current level
	private int level;
	//progicial level
	private int justABossLevelIterator;
	//indicator if is changing levels aka diving
	private bool _isChangingLevel;

	/// <summary>
	/// Set by OnLevelWasLoaded and read once, at the start of the next Update, which then clears
	/// it.
	/// </summary>
	private bool levelHasJustBeenLoaded;
	public bool slotsMenuExchange;

	//zoom effects
	public GameObject transitionIN;
	public GameObject transitionOUT;
	public GameObject zoomFX;
	public GameObject flashFX;
	
	// temporary abilities
	private float _nitro;
	/// <summary>
	/// _nitro and _flash are cooldowns: 0 means ready, and a positive value climbs by its renew
	/// speed per second until it reaches 1 and drops back to 0.
	/// </summary>
	private float _flash;
	public float flashEffect;
	public float flashEffectDuration = 2f;
	public float nitroSpeed = 2f;
	public float nitroRenewSpeed = 0.75f;
	public float flashRenewSpeed = 0.75f;
	public float chainFlowAmplitudeNitro = 0.08f;
	public float chainFlowFrequencyNitro = 16f;

	// for high velocity level change
	private float goForward;
	
	// colors selection representation
	public Texture colorTex;
	public Texture sparkleTex;

	// for aaai
	private float lastLevChange;
	/// <summary>
	/// goAway and goForward are countdowns in seconds; while either is positive, Update does not
	/// select or chase a target.
	/// </summary>
	private float goAway;
	private float waitToSelectNewTarget;
	/// <summary>
	/// Seconds to wait between attempts to find a new target when none is active.
	/// </summary>
	private float ulomnoscAI = 1.5f;
	public static CompetitiveAICharacter instance;
	private OneActivator oneActivator;
	private BossLevels bl;
	public Cylinder cylinder;
	private bool cylinderLevel; 
	private SpecieSmall target;
	public bool dontChangeLevel;
	
	/// <summary>
	/// Seconds spent pushing against BigBelly rings since the target was chosen; above 2 the AI
	/// backs off for 2 seconds.
	/// </summary>
	private float collisionsSinceTargetSelect;
	/// <summary>
	/// Reset to 0 in any frame that adds nothing, so it measures unbroken contact with outer rings.
	/// </summary>
	private float collisionCounter;
	private float ignoreCollisionCounter;//it is counter to ignore collisions after you have collided with big bellies

	public float getGoDeep {
		get { return goDeep; }
	}

	public float getGoShallow {
		get { return goShallow; }
	}

	public float getGoDeepDeepness {
		get {return goDeepDeepness; }
	}

	public bool isChangingLevel() {
		return _isChangingLevel;
	}
	
	/// <summary>
	/// Stores this object in the static instance; the last one to wake replaces any earlier one.
	/// </summary>
	private void Awake() {
		instance = this;
	}
	
	/// <summary>
	/// Unity passes the index of the newly loaded scene; level and the transition flag are reset
	/// for every scene.
	/// </summary>
	void OnLevelWasLoaded (int i) {
		
		// Scenes 2 and 3 keep the current position; all others move the character to the origin.
		if (i != 2 && i != 3) {
			transform.position = Vector3.zero;
		}

		// Scene 5 skips the first-frame setup in Update.
		if (i!= 5){
			levelHasJustBeenLoaded = true;
		}

		level = 0;
		_isChangingLevel = false;

		// Application.loadedLevel is the same index as i; these three scenes get the shorter
		// distance.
		if (Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 18){
			goBackToCenterDistance = 70f;
		}else{
			goBackToCenterDistance = 140f;
		}
	}
	
	protected override void Start () {
		base.Start();
		level = 0;
		// An angle of PI/2 points along +y, and the tiny y velocity means the first vel.normalized
		// and leftDirection in Update are not zero vectors.
		angle = Mathf.PI / 2;
		vel.y = Mathf.Epsilon;
		vel.x = 0;
		// Requires Character.instance to exist when Start runs.
		bigBellies = Character.instance.bigBellies;
	}
	
	/// <summary>
	/// A fixed turn and full throttle keep the character circling, with no AI and no collision
	/// checks.
	/// </summary>
	private void MainMenuUpdate() {
		chain.flowFrequency = chainFlowFrequencyForward;
		chain.flowAmplitude = chainFlowAmplitudeForward;
		turn(-0.15f);
		accelerate(1f);
		
		updatePhysics();
	}

	/// <summary>
	/// Stays at -1 until a slot menu reset; phases 0 to 2 are scripted, and any later value
	/// restarts the sequence.
	/// </summary>
	private int slotsMenuPhase = -1;
	public int GetSlotsMenuPhase() {
		return slotsMenuPhase;
	}

	/// <summary>
	/// Phase 0 turns and accelerates until angle passes 8. Phase 1 turns and brakes until
	/// slotsMenuExchange is set from outside. Phase 2 accelerates until the next angle threshold.
	/// </summary>
	private void SlotMenuUpdate() {
		
		if(slotsMenuPhase == 0) {
			
			chain.flowFrequency = chainFlowFrequencyForward;
			chain.flowAmplitude = chainFlowAmplitudeForward;
			turn(0.13f);
			accelerate(1f);
			
			if(angle > 8f) {
				slotsMenuPhase = slotsMenuPhase+ 1;
			}
			
		} else if (slotsMenuPhase == 1) {

			turn(0.13f);
			brake();

			if(slotsMenuExchange) {
				slotsMenuExchange = false;
				slotsMenuPhase = slotsMenuPhase+ 1;
			}

		} else if (slotsMenuPhase == 2) {
			
			chain.flowFrequency = chainFlowFrequencyForward;
			chain.flowAmplitude = chainFlowAmplitudeForward;
			turn(0.08f);
			accelerate(1f);
			
			if(angle >= 10.99557f) {
				slotsMenuPhase = slotsMenuPhase+ 1;
			}
			
		} else if(slotsMenuPhase > 2 || (slotsMenuPhase == -1 && slotsMenuExchange) ) {
			
			slotsMenuExchange = false;
			
			angle = (Mathf.PI/2) * 3;
			slotsMenuPhase = 0;
			
			Reset();
			transform.position = new Vector3(-9, 0, 0);
		
		}
		
		updatePhysics();
	}

	/// <summary>
	/// Cuts the chain down to head and tail. It destroys the wings and every middle element, hides
	/// the renderers of the head and tail without destroying them, rebuilds chainElements with 2
	/// entries, and tints both "color" children with sparkleTex.
	/// </summary>
	public void Reset() {
		
		if (chain.tailWings)
			Destroy(chain.tailWings.gameObject);
		
		if (chain.headWings)
			Destroy(chain.headWings.gameObject);
		
		if (chain.middleWings)
			Destroy(chain.middleWings.gameObject);
		
		chain.tailWings = null;
		chain.headWings = null;
		chain.middleWings = null;
		
		int counter = 0 ;
		foreach (ChainElement chainEl in chain.chainElements) {
			
			// Index 0 is the head and the last index is the tail; only these two are kept.
			if(counter >= 1 && counter!= (chain.chainElements.Length - 1)) {
				Destroy(chainEl.gameObject);
				
			} else {
				
				GameObject go;
				
				if(counter == 0) {
					go = chainEl.transform.Find("headLR").gameObject;
					
				} else {
				
					go = chainEl.transform.Find("segment").gameObject;
					
					// The path "segment/rep" makes Find look at a grandchild.
					Transform rep = chainEl.transform.Find("segment/rep");
					
					if (rep.GetComponent<SkinnedMeshRenderer>()){
						rep.GetComponent<SkinnedMeshRenderer>().enabled = false;
					}
				}
				
				Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
				foreach (Renderer rend in renderers) {
					
					rend.enabled = false;
				}
			}
			counter ++;
		}
		
		ChainElement[] newChainElements = new ChainElement[2];
		newChainElements[0] = chain.chainElements[0];
		newChainElements[1] = chain.chainElements[chain.chainElements.Length - 1];
		chain.chainElements = newChainElements;
		
		newChainElements[1].chainParent = newChainElements[0].transform;
	
		newChainElements[1].GetComponent<TrailRenderer>().enabled = false;
		
		Transform colorTr = chain.chainElements[0].transform.Find("color");
		colorTr.GetComponent<Renderer>().material.mainTexture = sparkleTex;
		colorTr.GetComponent<Renderer>().material.SetColor("_TintColor",Color.white);
		
		colorTr = chain.chainElements[1].transform.Find("color");
		colorTr.GetComponent<Renderer>().material.mainTexture = sparkleTex;
		colorTr.GetComponent<Renderer>().material.SetColor("_TintColor",Color.white);
		
		// colorTr now refers to the tail's color child, so only the tail's parent scale shrinks to
		// 0.1.
		Vector3 scale = colorTr.parent.localScale;
		
		scale.x = 0.1f;
		scale.y = 0.1f;
		scale.z = 0.1f;
		
		colorTr.parent.localScale = scale;
			
		// Runs the head's setup again after the chain array has changed.
		Head.instance.Start();
		
		transform.position = Vector3.zero;
		
		// Destroys any ChainElement still in the hierarchy whose chain is null.
		foreach (ChainElement chainEl in chain.GetComponentsInChildren<ChainElement>()) {
			if (chainEl.chain==null) Destroy(chainEl.gameObject);
		}
		
		// When more than one Animation is found, destroys the object of each one that is not
		// headAnimation.
		Animation[] animation = Head.instance.gameObject.GetComponentsInChildren<Animation>();
		if (animation.Length > 1) {
			foreach (Animation anim in animation) {
				if (anim.gameObject != Head.instance.headAnimation) Destroy(anim.gameObject);
			}
		}
	}
	
	
	void FixedUpdate () {//not update because it needs to be executed only after level was created
		// Uses real time, so the refresh rate does not depend on Time.timeScale.
		if(Time.realtimeSinceStartup>lastBigBeliesUpdate+currentBigBeliesUpdateRate){
			lastBigBeliesUpdate = Time.realtimeSinceStartup;

			currentBigBellies.Clear();			//clear list of currently affecting bigbellys

			float increaseRange = 20;			//refreshes at given frequency all big bellies in given range

			// Cylinder levels widen the range to 100.
			if(cylinder){
				increaseRange = 100;
			}

			// Removing from a List inside foreach breaks the enumerator, so each null removal
			// breaks out and scans again from the start; the loop ends after a pass that removes
			// nothing.
			while(true){
				bool removed = false;
				foreach(BigBelly bb in bigBellies){
					if(bb==null) { bigBellies.Remove(bb); removed = true; break; }
					// Disabled bellies stay in the list but are skipped.
					if(!bb.enabled) continue;

					float dist = Vector3.Distance(transform.position, bb.transform.position );
					if(dist<increaseRange) {
						currentBigBellies.Add(bb);
					}
				}
				if(!removed) break;
			}
		}


	}
	
	void Update () {
		
		// artificial inteligance v 0.2
		if (goAway > 0f) {
			goAway -= Time.deltaTime;
			if (goAway <= 0f) goAway = 0f;
			move = true;
		} else if (goForward > 0f) {
			goForward -= Time.deltaTime;
			if (goForward <= 0f) goForward = 0f;
			move = true;
			Vector2 pointAhead;
			pointAhead.x = transform.position.x + Mathf.Cos(angle) * 20;
			pointAhead.y = transform.position.y + Mathf.Sin(angle) * 20;
			setFollowPoint(pointAhead);
		} else {
			if (target == null || !target.gameObject.active) {
				// FindObjectOfType returns any one active SpecieSmall; if none is found, the
				// search runs again after ulomnoscAI seconds.
				if (waitToSelectNewTarget <= 0f) {
					target = FindObjectOfType(typeof(SpecieSmall)) as SpecieSmall;
					collisionsSinceTargetSelect = 0f;
					waitToSelectNewTarget = ulomnoscAI;
				} else {
					waitToSelectNewTarget -= Time.deltaTime;
				}
			}
			
			if (target) {
				// A z gap of more than 5 units (half a layer) starts a level change toward the
				// target, at most once per 4 real seconds. A target with lower z sends the
				// character shallower.
				if (target.transform.position.z - transform.position.z < -5f) {
					if (Time.realtimeSinceStartup - lastLevChange > 4f) {
						goShallower();
						lastLevChange = Time.realtimeSinceStartup;
					}
				} else if (target.transform.position.z - transform.position.z > 5f) {
					if (Time.realtimeSinceStartup - lastLevChange > 4f) {
						goDeeper();
						lastLevChange = Time.realtimeSinceStartup;
					}
				}
				// Only x and y are kept, and setFollowPoint ignores the call during a dive or
				// climb.
				setFollowPoint(target.transform.position);
				move = true;
			} else {
				move = false;
			}
		}

		// Snapshot used after physics to tell whether any outer-ring contact happened this frame.
		float bufCollisionCounter = collisionCounter;

		// first time update
		if (levelHasJustBeenLoaded) {
			bl = BossLevels.instance;
			cylinder = FindObjectOfType(typeof(Cylinder)) as Cylinder;
			if(cylinder){
				cylinderLevel = true;
			}else{
				cylinderLevel = false;
			}

			oneActivator = OneActivator.instance;

			// Same setup as the restart branch of SlotMenuUpdate.
			if (LevelInformation.instance.slotMenu) {
				
				slotsMenuExchange = false;

				angle = (Mathf.PI/2) * 3;
				slotsMenuPhase = 0;
				
				Reset();
				transform.position = new Vector3(-9, 0, 0);

			} else if (LevelInformation.instance.mainMenu) {
				
				transform.position = new Vector3(-4, 0, 0);
				angle = Mathf.PI/2;

			} else {

				transform.position = new Vector3(0, 0, 0);
				angle = Mathf.PI/2;
			}

			Head.instance.SetPerformanceParameters();

			levelHasJustBeenLoaded = false;
		}

		// Menus return before any dive, steering or ability timers run.
		if (LevelInformation.instance.mainMenu) {
			MainMenuUpdate();
			return;
		} else if (LevelInformation.instance.slotMenu ) {
			SlotMenuUpdate();
			return;
		}

		if (justOnce) {
			transform.position += Vector3.up;	// level change bug hotfix. now works^^
			justOnce = false;
		}
		
		// On normal levels, goDeep grows by deltaTime * goDeepShallowSpeed, so at speed 1 a dive
		// takes 1 second. At level 2 with goDeep 0.5, z is 25; once goDeep reaches 1 it wraps to 0
		// and level becomes 3, giving z 30.
		if (goDeep > 0f) {
			speed = maxSpeed;
			goDeep += Time.deltaTime * goDeepShallowSpeed;
			
			if (!cylinder) {
				if (goDeep >= 1f) {
					goDeep = 0f;
					level++;
					if (oneActivator)oneActivator.layerDeeper2();
				}
				Vector3 position = transform.position;
				position.z = 10f * (level + goDeep - goShallow);
				transform.position = position;
			} else {					// abnormal level change
				// A cylinder dive runs up to goDeepDeepness and then starts a climb straight away.
				// Example: goDeepDeepness 3, level 0, goDeep 1.5 gives z = 15.
				if (goDeep >= goDeepDeepness) {
					goDeep = 0f;
					level++;
					goShallower();
				}
				Vector3 position = transform.position;
				position.z =  10f*goDeep + (10*goDeepDeepness)*level;
				transform.position = position;
			}
			
			if (!cylinder) {
				// Normal dives turn angle through one full circle per unit of goDeep.
				angle += Time.deltaTime * 2f * Mathf.PI * goDeepShallowSpeed;
			} else {					// abnormal level change
				// Heads for the collider chosen in diveTap; within 0.2 units, speed scales with
				// distance, so 0.1 away gives half of maxSpeed.
				if (followColliderTransform) {
					Vector2 direction = followColliderTransform.position - transform.position;
					if (direction.magnitude >= 0.2f) {
						angle = Angle.getAngle(direction);
					} else {
						angle =  Angle.getAngle(direction);
						speed = maxSpeed*direction.magnitude/0.2f;
					}
				}
			}
			
			_isChangingLevel = true;
			// Diving while in a ring band (farther than the small radius, inside the big one, and
			// not isInAss) cancels the dive.
			foreach (BigBelly bb in currentBigBellies) {
				if (bb == null)	continue;
				if (!bb.enabled) continue;
				float distance = Vector3.Distance(transform.position, bb.transform.position);
				if ((distance < bb.bigBellyRadiusBig) && (distance > bb.bigBellyRadiusSmall) && !bb.isInAss(transform.position)) {
					cancelDive();
				}
			}
		} else if (goShallow > 0f) {
			speed = maxSpeed;
			goShallow += Time.deltaTime * goDeepShallowSpeed;
			
			if (!cylinder) {
				if (goShallow >= 1f) {
					goShallow = 0f;
					level--;
					if (oneActivator) oneActivator.layerShallower2();
				}
				Vector3 position = transform.position;
				position.z = 10f * (level + goDeep - goShallow);
				transform.position = position;
			} else {					// abnormal level change
				// A cylinder climb also lasts goDeepDeepness; for example, goShallow 1 at level 1
				// with goDeepDeepness 3 gives z = -10 + 30 = 20.
				if (goShallow >= goDeepDeepness) {
					goShallow = 0f;
					level--;
				}
				Vector3 position = transform.position;
				position.z =  -10f*goShallow + (10*goDeepDeepness)*level;
				transform.position = position;
			}

			// Climbs turn angle the opposite way to dives.
			angle -= Time.deltaTime * 2f * Mathf.PI * goDeepShallowSpeed;
			_isChangingLevel = true;
		} else {
			// The nitro cooldown only advances while no dive or climb is running.
			if (_nitro > 0f) {
				_nitro += Time.deltaTime * nitroRenewSpeed;
				if (_nitro >= 1f) {
					_nitro = 0f;
				}
			}
			
			_isChangingLevel = false;
			
			Vector2 targetDirection = (followPoint - (Vector2)transform.position).normalized;
			// This is vel turned 90 degrees counterclockwise, so a positive dot with it means the
			// target lies to the left.
			Vector2 leftDirection = new Vector2(-vel.y, vel.x);
			leftDirection.Normalize();
			
			bool bounceBack = false;
			// On cylinder boss levels, y is kept between 0 and the levelDistance entry for the
			// current iterator by aiming straight back, which overrides the target.
			if (cylinder && BossLevels.instance) {
				
				if(!bl)bl = BossLevels.instance;
				
				if (transform.position.y <= 0f) {
					bounceBack = true;
					targetDirection = new Vector2(0f, 1f);
				}
				
				if (bl) {
					if (transform.position.y >= bl.levelDistance[justABossLevelIterator]) {
						bounceBack = true;
						targetDirection = new Vector2(0f, -1f);
					}
				}
			}
		

			
			// first time big bellly find normal and acceleration
			while (true) {//you ignore collisions only when character collides with some bigbelly
				// Uses the same remove-and-rescan pattern as FixedUpdate; while
				// ignoreCollisionCounter is positive, no ring pushes happen at all.
				bool removed = false;
								
				if(ignoreCollisionCounter <= 0f){
				
					foreach (BigBelly bb in currentBigBellies) {
						if (bb == null)	{ currentBigBellies.Remove(bb); removed = true; break; }
						float zDif = transform.position.z - bb.transform.position.z;
						// Off cylinder levels, bellies more than 5 units away in z belong to
						// another layer and are skipped.
						if ((Mathf.Abs(zDif) > 5f) && !cylinder) continue;
						float distance = Vector3.Distance(transform.position, bb.transform.position);
						if (bb.characterCompetetiveAIInside) {
							// While inside, the character is pulled back by the overshoot: with
							// small radius 4 and distance 5, it moves 1 unit toward the centre.
							if (distance > bb.bigBellyRadiusSmall && !bb.isInAss(transform.position)) {
								bounceBack = true;
								targetDirection = (bb.transform.position - transform.position).normalized;
								transform.position += (Vector3)targetDirection * (distance - bb.bigBellyRadiusSmall);
								collisionsSinceTargetSelect += Time.deltaTime;
							}
							if (distance > bb.bigBellyRadiusBig) {
								bb.characterCompetetiveAIInside = false;
							}
						} else {
							// From outside, it is pushed to the big radius: targetDirection points
							// away from the centre and distance minus radius is negative, so with
							// radius 6 and distance 5 it moves 1 unit outward.
							if (distance < bb.bigBellyRadiusBig && !bb.isInAss(transform.position)) {
								bounceBack = true;
								targetDirection = -(bb.transform.position - transform.position).normalized;
								transform.position -= (Vector3)targetDirection * (distance - bb.bigBellyRadiusBig);
								
								collisionCounter += Time.deltaTime;
								
								collisionsSinceTargetSelect += Time.deltaTime;
							}
							// The inside flag turns on inside the small radius and off again
							// beyond the big radius.
							if (distance < bb.bigBellyRadiusSmall) {
								bb.characterCompetetiveAIInside = true;
							}
						}
					}
				}
				
				if (!removed) break;
			}
			
			// futureWay is true when the target lies in the front half. The ±0.1 dead zone uses a
			// plain turn unless the target is behind.
			bool futureWay = Vector2.Dot(targetDirection, vel.normalized) > 0f;
			float turnDot = Vector2.Dot(targetDirection, leftDirection);
			
			
			if (move || bounceBack) {
				if ((turnDot > 0.1f) || ((!futureWay) && (turnDot > 0f))) {
					turnLeftTo(turnDot * 3f, targetDirection);
				} else if ((turnDot < -0.1f) || ((!futureWay) && (turnDot < 0f))) {
					turnRightTo(turnDot * 3f, targetDirection);
				} else {
					turn(turnDot * 3f); }
				
				
				// Throttle grows with distance: a follow point 10 units away gives accelerate(4).
				float distance = Vector2.Distance(followPoint, transform.position);
				distance *= 0.4f;
				accelerate(distance);
				
			} else {
				turn(0f); brake(); }
		}
		
		if (_flash > 0f) {
			_flash += Time.deltaTime * flashRenewSpeed;
			if (_flash >= 1f) {
				_flash = 0f;
			}
		}
		
		if (flashEffect > 0f) {
			flashEffect -= Time.deltaTime;
			if (flashEffect < 0f) {
				flashEffect = 0f;
			}
		}
		
		updatePhysics();
		
		// Blends the chain motion from the nitro values back to the forward values: just after
		// activation it is almost fully nitro, and at _nitro 0.5 it is halfway.
		if (_nitro > 0f) {
			chain.flowFrequency = chainFlowFrequencyForward + (1f - _nitro)*(chainFlowFrequencyNitro - chainFlowFrequencyForward);
			chain.flowAmplitude = chainFlowAmplitudeForward + (1f - _nitro)*(chainFlowAmplitudeNitro - chainFlowAmplitudeForward);
		}
		
		
		if (collisionCounter == bufCollisionCounter) {
			collisionCounter = 0f;
		}
		
		// After more than 2 seconds of pushing, the AI spends 2 seconds heading for a point 30
		// units away from the old follow point, measured from its current position.
		if (collisionsSinceTargetSelect > 0f) {
			if (collisionsSinceTargetSelect > 2f) {
				goAway = 2f;
				collisionsSinceTargetSelect = 0f;
				setFollowPoint(((Vector2)transform.position - followPoint).normalized*30f + (Vector2)transform.position);
			}
		}
		
		// More than 2 seconds of unbroken outer-ring contact switches off ring pushes for 1
		// second.
		if (collisionCounter > 2f) {
			ignoreCollisionCounter = 1f;
		}
		
		ignoreCollisionCounter -= Time.deltaTime;
		if (ignoreCollisionCounter < 0f) {
			ignoreCollisionCounter = 0f;
		}
	}
	
	/// <summary>
	/// Moves up at most one boss step per call once the points reach the current threshold, and
	/// steps back when it runs past the end, so the last index stays selected. It does nothing
	/// until the first-frame setup in Update has run.
	/// </summary>
	public void BossLevelUp(int boosPoints){
		if(bl){
			if(bl.levelPoints[justABossLevelIterator] <= boosPoints) {
				justABossLevelIterator++;
			}
			if(justABossLevelIterator == bl.levelPoints.Length){
				justABossLevelIterator--;
			}
		}
	}
	
	/// <summary>
	/// Ignored during a dive or climb, so chasing a target cannot change where a transition is
	/// heading.
	/// </summary>
	public void setFollowPoint(Vector2 position) {
		if (goDeep == 0f && goShallow == 0f) {
			followPoint = position;
		}
	}
	
	/// <summary>
	/// Refuses when a transition is already running, when above z 5 on a cylinder, when inside any
	/// belly on normal levels, at the deepest layer, or at the tutorial limit. Example: z 10 gives
	/// lev 2, and tutorialDesiredLevel 2 refuses.
	/// </summary>
	public void goDeeper() {
		if (goDeep != 0f || goShallow != 0f) return;
		
		if (cylinder) {
			if (transform.position.z > 5f) return;
		}
		
		if (!cylinder) {
			foreach (BigBelly bb in currentBigBellies) {
				if (bb == null)	continue;
				
				if (bb.characterCompetetiveAIInside) return;
			}
		}
		
		if (LevelInformation.instance) {
			if (transform.position.z >= (LevelInformation.instance.levelsDeep - 1)*10f) {
				return;
			}
			if (LevelInformation.instance.tutorial) {
				int lev = (int)(transform.position.z*0.1f) + 1;
				if (LevelInformation.instance.tutorialDesiredLevel <= lev) {
					return;
				}
			}
		}
		// A tiny positive value is enough to make Update run the dive branch.
		goDeep = 0.00001f;
	}
	
	public void goShallower() {
		if (goDeep != 0f || goShallow != 0f) return;
		
		// At z 5 or less the character is on the top layer, so there is nothing shallower.
		if (transform.position.z <= 5f) return;
		
		if (!cylinder) {
			foreach (BigBelly bb in currentBigBellies) {
				if (bb == null)	continue;
		
				if (bb.characterCompetetiveAIInside) return;
			}
		}
		
		if (LevelInformation.instance && LevelInformation.instance.tutorial) {
			int lev = (int)(transform.position.z*0.1f) + 1;
			if (LevelInformation.instance.tutorialDesiredLevel >= lev) {
				return;
			}
		}
		
		goShallow = 0.00001f;
	}

	/// <summary>
	/// Only when ready. With lev 10, 10/20f * 0.2 = 0.1, so speed becomes maxSpeed * nitroSpeed *
	/// 1.1, which is 2.2 * maxSpeed when nitroSpeed is 2.
	/// </summary>
	public void nitro(int lev) {
		if (_nitro == 0f) {
			speed = maxSpeed*nitroSpeed*(1f+ lev/20f*0.2f) ;
			_nitro = 0.00001f;
		}
	}
	
	/// <summary>
	/// Only when ready. With lev 10, flashEffect = 2 * (1 + 0.5) = 3 seconds at the default
	/// duration.
	/// </summary>
	public void flash(int lev) {
		if (_flash == 0f) {

			if (flashFX) {
				Instantiate(flashFX, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
			}

			_flash = 0.00001f;
			flashEffect = flashEffectDuration*(1f+ lev/20f);
		}
	}
	
	/// <summary>
	/// Needs a GreenSpecielAbility under Head.instance; it sets the level before calling Run.
	/// </summary>
	void greenEat(int lev) {
		Head.instance.gameObject.GetComponentInChildren<GreenSpecielAbility>().level = lev;
		Head.instance.gameObject.GetComponentInChildren<GreenSpecielAbility>().Run();
	}
	
	/// <summary>
	/// Color 0 uses flash, 1 uses nitro and 2 uses green; flash and green need onHead, nitro fires
	/// either way. A playerLevel of 0 or the main menu turns all of them off.
	/// </summary>
	public void specialAbility(bool onHead) {
		if (LevelInformation.instance && LevelInformation.instance.mainMenu) {
			return;
		}
		Head head = chain.chainElements[0].GetComponent<Head>();
		int color = head.color;
		if (head.playerLevel == 0) {
			return;
		}
		if ((color == 0 && head.blueSpecialAbilityLevel > 0) && (onHead)) {
			flash(head.blueSpecialAbilityLevel);
		} else if ((color == 1) && (head.redSpecialAbilityLevel > 0)) {
			nitro(head.redSpecialAbilityLevel);
		} else if ((color == 2) && (head.greenSpecialAbilityLevel > 0) && (onHead)) {
			greenEat(head.greenSpecialAbilityLevel);
		}
	}

	/// <summary>
	/// Only on cylinder levels, and ignored while already diving. The depth is set from the
	/// collider: collider z 20 gives goDeepDeepness 2.25, so a dive from level 0 ends at z 22.5.
	/// </summary>
	public void diveTap(Collider collider) {
		if (!cylinder) {
			return;
		}
		
		if (goDeep > 0f) {
			return;
		}
		
		if (goShallow > 0f) {
			// A running climb is turned into a dive that starts from the climb's remaining
			// progress, with level lowered by one.
			goDeep = goDeepDeepness - goShallow;
			goDeepDeepness = collider.transform.position.z/10f + 0.25f;
			goShallow = 0f;
			level--;
			if (cylinder) {
				cylinder.lastCharacterXPos = cylinder.transform.position.x;
			}
		} else {
			goDeepDeepness = collider.transform.position.z/10f + 0.25f;
		}
		
		Vector2 direction = collider.transform.position - transform.position;
		
		
		angle = Angle.getAngle(direction);
		
		followColliderTransform = collider.transform;
		
		// goDeeper still applies its checks; in the climb branch goDeep is already nonzero, so it
		// returns at once and the turned-around dive continues.
		goDeeper();
	}
	
	public void addBigBelly(BigBelly bb) {
		bigBellies.Add(bb);
	}
	
	/// <summary>
	/// Marks the cylinder's centre belly as containing the AI and flags the cylinder, then drops
	/// the reference so later checks treat this as a normal level. Any running transition is
	/// stopped.
	/// </summary>
	public void turnOffCylinder() {
		if (cylinder) {
			cylinder.bloodBellyCenter.GetComponent<BigBelly>().characterCompetetiveAIInside = true;
			cylinder.prepareToDie = true;
			cylinder = null;
			dontChangeLevel = true;
			goDeep = 0f;
			goShallow = 0f;
		}
	}
	
	public void cancelDive() {
		// Only while diving. goForward makes Update aim 4 seconds straight ahead instead of
		// chasing the target.
		if (goDeep > 0f) {
			goForward = 4f;
			// Setting goDeepDeepness to the progress reached lets the climb go back over exactly
			// the part already dived, with level raised and, on normal levels, the climb started
			// at 1 - progress to keep the depth formula continuous.
			goDeepDeepness = goDeep;
			// Example on a normal level: goDeep 0.3 at level 2 (z 23) becomes level 3 with
			// goShallow 0.7, and z = 10 * (3 - 0.7) = 23.
			goShallow = cylinder ? 0.00001f : 1f - goDeep;
			goDeep = 0f;
			level++;
		}
	}

	/// <summary>
	/// Spawns zoomFX 8 units lower in z and starts the transitionIN audio unless it is already
	/// playing.
	/// </summary>
	private void ZoomFX() {

		Instantiate(zoomFX,new Vector3(transform.position.x, transform.position.y, transform.position.z - 8), Quaternion.identity);
		
		if(!transitionIN.GetComponent<AudioSource>().isPlaying){
			transitionIN.GetComponent<AudioSource>().Play();
		}
	}
}

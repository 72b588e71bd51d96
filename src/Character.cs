/*
 * Steers a player creature built on a physics chain: each frame it either runs a scripted menu
 * path, advances a dive or rise between depth layers, or turns toward a follow point and
 * accelerates. Dives and rises are timed transitions held in goDeep and goShallow; goDeeper,
 * goShallower, diveTap and cancelDive start or reverse them, and Update moves z until a layer
 * boundary is reached. FixedUpdate refreshes, about once a real second, a short list of nearby
 * BigBelly rings, which Update uses to keep the character inside or outside them. OnLevelWasLoaded
 * resets counters and raises a flag so the next Update finds scene singletons and places the
 * character. Special abilities chosen by head color start nitro, flash or green timers that decay
 * in Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character : PhysicsObjectWithChain {
	/// <summary>
	/// Steering target outside transitions; setFollowPoint leaves it unchanged while a dive or rise
	/// is running.
	/// </summary>
	private Vector2 followPoint;
	/// <summary>
	/// Set by diveTap; during a cylinder dive the heading is re-aimed at this transform every
	/// frame.
	/// </summary>
	private Transform followColliderTransform;

	public bool move = false; // mozna byt v pohybu ale nechodit (napr v menu)		

	public Transform representation;

	/// <summary>
	/// Transition progress: 0 means idle and any positive value means running, so starters seed
	/// 0.00001 to pass the nonzero checks.
	/// </summary>
	private float goDeep = 0f;
	private float goShallow = 0f;
	private float goDeepShallowSpeed = 1f;	
	
    /// <summary>
    /// On cylinder levels, the goDeep value at which a dive ends; diveTap and cancelDive overwrite
    /// it.
    /// </summary>
    private float goDeepDeepness = 3f;
    /// <summary>
    /// Beyond this planar distance from the origin, non-cylinder levels steer back to the center;
    /// reassigned on every scene load.
    /// </summary>
    public float goBackToCenterDistance = 140f; 

    /// <summary>
    /// Integer depth layer; on normal levels a settled character sits at z = 10 * level.
    /// </summary>
    private int level = 0;

    /// <summary>
    /// Index into bl.levelDistance and bl.levelPoints; BossLevelUp advances it and keeps it at most
    /// the last index.
    /// </summary>
    private int justABossLevelIterator = 0;

    public bool isChangingLevel() {
        return _isChangingLevel;
    }
    private bool _isChangingLevel = false;

	public GameObject transitionIN;
	public GameObject transitionOUT;
	
	public GameObject zoomFX;
	public GameObject flashFX;

	/// <summary>
	/// Cooldowns: 0 means ready; once triggered they grow by renewSpeed per second until reaching
	/// 1, then reset, so 0.75 gives about 1.33 seconds.
	/// </summary>
	private float _nitro = 0f;
	private float _flash = 0f;
	
	public float getGoDeepDeepness {
		get {return goDeepDeepness;}
	}

	public float getGoDeep {
		get {return goDeep;}
	}
	
	public float getGoShallow {
		get {return goShallow;}
	}

	public float flashEffectDuration = 2f;

	public float flashEffect = 0f; //!< promenna > 0 - efektu vizivaleni

	/// <summary>
	/// Assigned in Awake; Circle reads goBackToCenterDistance through it.
	/// </summary>
	public static Character instance;

	private OneActivator oneActivator;
	
	private BossLevels bl;
	
	public Cylinder cylinder;
	
	private bool cylinderLevel = false;
	
	public bool dontChangeLevel = false;
	
	void Awake() {
		instance = this;
	}
    /// <summary>
    /// Clears layer, boss index and transition state for the new scene; the rest of the setup waits
    /// for the next Update through levelHasJustBeenLoaded.
    /// </summary>
    private void OnLevelWasLoaded(int i)
    {
        if (i != 2 && i != 3)
        {
            transform.position = Vector3.zero;
        }
		if (i != 5)
		{
			levelHasJustBeenLoaded = true;
		}
		level = 0;
		justABossLevelIterator = 0;
		_isChangingLevel = false;
		// These defaults are replaced by LevelInformation.instance.radius whenever that instance
		// exists.
		if (Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 18) {
			goBackToCenterDistance = 70f;
		} else {
			goBackToCenterDistance = 140f;
		}
		if (LevelInformation.instance) {
			goBackToCenterDistance = LevelInformation.instance.radius;
		}
		// Competitive AI is spawned only for scene indices above 6 other than 16, 17 and 18, at
		// AI_SPAWNER when present, and both scores restart at 0.
		if (i > 6 && i != 16 && i != 17 && i != 18) {
			if (CompetitiveAction.competitiveMode) {
				GameObject aiSpawner = GameObject.Find("AI_SPAWNER");
				if (aiSpawner == null) {
					Object.Instantiate(competitiveAIPrefab);
				} else {
					Object.Instantiate(competitiveAIPrefab, aiSpawner.transform.position, aiSpawner.transform.rotation);
				}
				CompetitiveScoreCounter.myScore = 0;
				CompetitiveScoreCounter.aiScore = 0;
			}
		}

		
	}

    /// <summary>
    /// Read from realtimeSinceStartup, so the refresh interval counts real seconds regardless of
    /// time scale.
    /// </summary>
    private float lastBigBeliesUpdate = 0f;
    private float currentBigBeliesUpdateRate = 1f; // seconds
    /// <summary>
    /// Registry filled by addBigBelly; destroyed entries are pruned during the FixedUpdate refresh.
    /// </summary>
    public List<BigBelly> bigBellies = new List<BigBelly>();
    /// <summary>
    /// Subset of bigBellies within the refresh radius; Update, goDeeper and goShallower only look
    /// at these.
    /// </summary>
    private List<BigBelly> currentBigBellies = new List<BigBelly>();
    private bool levelHasJustBeenLoaded = false;


    protected override void Start()
    {
        base.Start();        
        level = 0;
        angle = Mathf.PI / 2f;
        vel.y = Mathf.Epsilon;
        vel.x = 0;
    }

    public GameObject competitiveAIPrefab;
	
	/// <summary>
	/// Builds a slash-separated path by prepending each name while walking up parents, so a child
	/// "leaf" under root "root" gives "/root/leaf"; a null argument gives an empty string.
	/// </summary>
	private string CopyFullPath(Transform rootTr){
		string path = string.Empty;
		while(rootTr != null){
			path = path.Insert(0, rootTr.gameObject.name);
			path = path.Insert(0, "/");
			rootTr = rootTr.parent;
		}
		return path;
	}

    private void OnDestroy()
    {
        Debug.LogWarning("CHARACTER BEING DESTROYED");
    }

	/// <summary>
	/// Keeps the creature circling in the main menu: forward chain flow, constant turn, full
	/// throttle.
	/// </summary>
	private void MainMenuUpdate() {
        chain.flowFrequency = chainFlowFrequencyForward;
        chain.flowAmplitude = chainFlowAmplitudeForward;

        turn(-0.15f);
        accelerate(1f);
        updatePhysics();
	}
	public int GetSlotsMenuPhase() {
		return slotsMenuPhase;
	} 

	public bool slotsMenuExchange = false;
	/// <summary>
	/// -1 until the first exchange request arrives; 0 to 2 are the running phases and anything
	/// above 2 restarts.
	/// </summary>
	private int slotsMenuPhase = -1;
	/// <summary>
	/// Phase 0 accelerates while turning until angle exceeds 8 rad, phase 1 brakes and waits for
	/// slotsMenuExchange, phase 2 accelerates until angle reaches 630 degrees (about 11 rad), then
	/// the reset branch sets angle back to π * 1.4 (about 4.4 rad) and strips the chain.
	/// </summary>
	private void SlotMenuUpdate() {
		if (slotsMenuPhase == 0) {
			chain.flowFrequency = chainFlowFrequencyForward;
			chain.flowAmplitude = chainFlowAmplitudeForward;

			turn(0.13f);
			accelerate(1f);
			if (angle > 8f) {
				slotsMenuPhase++;
			}
		} else if (slotsMenuPhase == 1) {
			turn(0.13f);
			brake();
			if (slotsMenuExchange) {
				slotsMenuExchange = false;
				slotsMenuPhase++;
			} 
		} else if (slotsMenuPhase == 2) {
			chain.flowFrequency = chainFlowFrequencyForward;
			chain.flowAmplitude = chainFlowAmplitudeForward;
			turn(0.08f);
			accelerate(1f);
			if (angle >= 630f * Mathf.Deg2Rad) {
				slotsMenuPhase++;
			}
		} else if (slotsMenuPhase > 2 || (slotsMenuPhase == -1 && slotsMenuExchange)) {
			slotsMenuExchange = false;
			angle = Mathf.PI * 1.4f;
			slotsMenuPhase = 0;
			Reset ();
			transform.position = new Vector3 (-6f, 0f, 0f);
		}
		updatePhysics();
	}

	public GameObject competitiveMenuCrown;

	/// <summary>
	/// Strips the chain down to head and tail: wings and middle elements are destroyed, remaining
	/// renderers hidden, the tail relinked to the head, both color parts given the sparkle texture,
	/// and leftover chain elements and extra Animation objects removed.
	/// </summary>
	public void Reset() {		
		if (chain.tailWings) {
			Destroy(chain.tailWings.gameObject);
		}
		if (chain.headWings) {
			Destroy(chain.headWings.gameObject);
		}
		if (chain.middleWings) {
			Destroy(chain.middleWings.gameObject);
		}
		chain.tailWings = null;
		chain.headWings = null;
		chain.middleWings = null;

		int i = 0;

		foreach(ChainElement el in chain.chainElements) {
			// Keeps index 0 (head) and the last index (tail); with five elements, indices 1 to 3
			// are destroyed.
			if (i >= 1 && i != chain.chainElements.Length - 1) {
				Destroy(el.gameObject);
			} else {
				GameObject elObj = null;
				if (i == 0) {
					Transform headLRTr = el.transform.Find("headLR");
					if (headLRTr != null) {
						elObj = el.transform.Find("headLR").gameObject;
					}
				} else {
					Transform tr = el.transform.Find("segment");
					if (tr != null) {
						elObj = tr.gameObject;
					}
					Transform child = el.transform.Find("segment/rep");
					if (child.GetComponent<SkinnedMeshRenderer>()) {
						child.GetComponent<SkinnedMeshRenderer>().enabled = false;
					}
				}
				if (elObj != null) {
					Renderer[] rnds = elObj.GetComponentsInChildren<Renderer>();
					foreach(Renderer rnd in rnds) {
						rnd.enabled = false;
					}
				}
			}
			i++;
		}

		// Built after the loop because the loop walks the old array; the tail then follows the
		// head directly.
		ChainElement[] newChainElements = new ChainElement[2];
		newChainElements[0] = chain.chainElements[0];
		newChainElements[1] = chain.chainElements[chain.chainElements.Length - 1];
		chain.chainElements = newChainElements;
		newChainElements[1].chainParent = newChainElements[0].transform;
		newChainElements[1].GetComponent<TrailRenderer>().enabled = false;

		Transform colorTr = chain.chainElements[0].transform.Find("color");

		colorTr.GetComponent<Renderer>().material.mainTexture = sparkleTex;
		colorTr.GetComponent<Renderer>().material.SetColor ("_TintColor", Color.white);
		colorTr = chain.chainElements[1].transform.Find("color");
		colorTr.GetComponent<Renderer>().material.mainTexture = sparkleTex;
		colorTr.GetComponent<Renderer>().material.SetColor ("_TintColor", Color.white);
		
		// colorTr now points at the tail's color child, so only the tail's color parent shrinks to
		// 0.1.
		Vector3 scale = colorTr.parent.localScale;
		scale.x = 0.1f;
		scale.y = 0.1f;
		scale.z = 0.1f;
		colorTr.parent.localScale = scale;
	
		Head.instance.Start ();

		transform.position = Vector3.zero;

		// Any ChainElement left without a chain reference is an orphan of the stripped chain and
		// is destroyed.
		foreach(ChainElement chainEl in chain.GetComponentsInChildren<ChainElement>()) {
			if (chainEl.chain == null) {
				Destroy(chainEl.gameObject);
			}
		}

		
		Animation[] bodyAnim = Head.instance.gameObject.GetComponentsInChildren<Animation>();
		// Animation objects other than the head's own are destroyed only when more than one
		// Animation exists.
		if (bodyAnim.Length > 1) {
			foreach (Animation animation in bodyAnim) {
				if (animation.gameObject != Head.instance.headAnimation) {
					Destroy(animation.gameObject);
				}
			}
		}
	}
	
	public Texture colorTex;
	public Texture sparkleTex;
	private float collisionCounter = 0f;
	private float ignoreCollisionCounter = 0f;

	/// <summary>
	/// Once per real second, rebuilds currentBigBellies from registered enabled bellies within 20
	/// units, or 100 when a cylinder is present.
	/// </summary>
	void FixedUpdate(){
		if (Time.realtimeSinceStartup > lastBigBeliesUpdate + currentBigBeliesUpdateRate) {
			lastBigBeliesUpdate = Time.realtimeSinceStartup;
			currentBigBellies.Clear();
			float radius = 20;
			if (cylinder) {
				radius = 100;
			}
			// Iterates a copy so that removing null entries from bigBellies does not disturb the
			// loop.
			foreach (BigBelly bigBelly in bigBellies.ToArray()) {
				if (bigBelly == null) {
					bigBellies.Remove(bigBelly);
					continue;
				}
				if (!bigBelly.enabled) {
					continue;
				}

				// rychly test vzdalenosti (radius + const)
				float distance = Vector3.Distance(this.transform.position, bigBelly.transform.position);
				if (distance < radius) {
					currentBigBellies.Add(bigBelly);
				}
			}
		}
	}



	void Update () {
		// Snapshot used at the end of Update to tell whether a belly push added to
		// collisionCounter this frame.
		float oldCollisionCounter = collisionCounter;

		// First Update after a load: caches scene singletons, detects a cylinder level and places
		// the character for the menu, slot menu or play.
		if (levelHasJustBeenLoaded) {
			bl = BossLevels.instance;
			cylinder = FindObjectOfType(typeof(Cylinder)) as Cylinder;
			if (cylinder) {
				cylinderLevel = true;
			} else {
				cylinderLevel = false;
			}
			oneActivator = OneActivator.instance;
			if (LevelInformation.instance.slotMenu) {
				slotsMenuExchange = false;
				angle = Mathf.PI * 1.4f;
				slotsMenuPhase = 0;
				Reset ();
				transform.position = new Vector3 (-6f, 0f, 0f);
			} else if (LevelInformation.instance.mainMenu) {
				transform.position = new Vector3 (-4f, 0f, 0f);
				angle = Mathf.PI / 2f;
			} else {
				transform.position = new Vector3(0f, 0f, 0f);
				angle = Mathf.PI / 2f;
			}
			Head.instance.SetPerformanceParameters();
			Transform tr = Head.instance.transform;
			Transform trL = tr.Find("headLR");
			GameObject headLR = trL.gameObject;
			if (headLR) {
				GreenSpecielAbility speciel = headLR.GetComponent<GreenSpecielAbility>();
				if (speciel) {
					speciel.GetComponent<Collider>().enabled = true;
					speciel.GetComponent<Collider>().enabled = false;
				}
			}
			levelHasJustBeenLoaded = false;
		}

		// Menu scenes return here, so dive, collision and cooldown code does not run in them.
		if (LevelInformation.instance.mainMenu) {
			MainMenuUpdate();
			return;
		}

		if (LevelInformation.instance.slotMenu) {
			SlotMenuUpdate();
			return;
		}

        // Lifts the character one unit along y on the first playing frame; justOnce is not reset
        // by scene loads.
        if (justOnce) {
            transform.position += Vector3.up;
            justOnce = false;
        }
        // chceme jit do hloubky nebo vyse?
        if (goDeep > 0) {
			speed = maxSpeed;

			// At goDeepShallowSpeed 1 a normal dive lasts one second and a cylinder dive lasts
			// goDeepDeepness seconds.
			goDeep += Time.deltaTime * goDeepShallowSpeed;

			if (!cylinder) {
				if (goDeep >= 1f) {
					goDeep = 0f;
					level ++;
					if (oneActivator) {
						oneActivator.layerDeeper2();
					}
				}
				Vector3 nPos = transform.position;
				// Example: level 2 and goDeep 0.5 give z = 25; at goDeep 1 the level becomes 3
				// with goDeep 0, so z = 30 continues smoothly.
				nPos.z = 10f * (level + goDeep - goShallow);
				transform.position = nPos;
			} else {
				// At the end of a cylinder dive the return rise is started at once, unless
				// goShallower's checks refuse it.
				if (goDeep >= goDeepDeepness) {
					goDeep = 0f;
					level ++;
					goShallower();
				}
				Vector3 nPos = transform.position;
				// Example: goDeepDeepness 2.25, level 0, goDeep 1 gives z = 10.
				nPos.z = 10f * goDeep + 10f * goDeepDeepness * level;
				transform.position = nPos;
			}

			if (!cylinder) {
				// Normal dives spin a full turn (2π) per second at speed 1.
				angle += Time.deltaTime * 2f * Mathf.PI * goDeepShallowSpeed;
			} else if (followColliderTransform) {
				Vector2 direction = (Vector2)(followColliderTransform.position - transform.position);
				
				// Within 0.2 units of the target, speed scales linearly, so at 0.1 units it is
				// half of maxSpeed.
				if (direction.magnitude >= 0.2f) {
					angle = Angle.getAngle(direction);
				} else {
					angle = Angle.getAngle(direction);
					speed = maxSpeed * direction.magnitude / 0.2f;
				}
			}
			_isChangingLevel = true;
			// A dive whose position falls between a belly's small and big radius, outside its
			// opening, is turned back by cancelDive.
			foreach (BigBelly bigBelly in currentBigBellies) {
				if (bigBelly == null || !bigBelly.enabled) {
					continue;
				}
				float distanceCenter = Vector3.Distance(transform.position, bigBelly.transform.position);
				if (distanceCenter < bigBelly.bigBellyRadiusBig && distanceCenter > bigBelly.bigBellyRadiusSmall) {
					if (!bigBelly.isInAss(transform.position)) {
						cancelDive();
					}
				}
			}
			
		} else if (goShallow > 0) {
			speed = maxSpeed;
			
			goShallow += Time.deltaTime * goDeepShallowSpeed;
			if (!cylinder) {
				if (goShallow >= 1f) {
					goShallow = 0f;
					level --;
					if (oneActivator) {
						oneActivator.layerShallower2();
					}
				}
				Vector3 nPos = transform.position;
				nPos.z = 10f * (level + goDeep - goShallow);
				transform.position = nPos;
			} else {
				if (goShallow >= goDeepDeepness) {
					goShallow = 0f;
					level --;
				}
				Vector3 nPos = transform.position;
				nPos.z = -10f * goShallow + 10f * goDeepDeepness * level;
				transform.position = nPos;
			}
			// Rises turn the opposite way to dives at the same rate.
			angle -= Time.deltaTime * 2f * Mathf.PI * goDeepShallowSpeed;
			_isChangingLevel = true;
			
		} else {
			// Nitro only recharges in this free-movement branch, while the flash cooldown below
			// advances during transitions too.
			if (_nitro > 0f) {
				_nitro += Time.deltaTime * nitroRenewSpeed;
				if (_nitro >= 1f) {
					_nitro = 0f;
				}
			}

			_isChangingLevel = false;
			Vector2 targetDirection = (followPoint - (Vector2)transform.position).normalized;
			Vector2 leftDirection;
			// leftDirection is vel rotated 90 degrees left; its dot product with the target direction gives
			// the turn side.
			leftDirection.x = -vel.y;
			leftDirection.y = vel.x;
			leftDirection.Normalize ();
			bool bounceBack = false;

			// Non-cylinder levels steer back to the origin beyond the radius; tutorials skip this.
			if (!cylinderLevel) {
				if (((Vector2)transform.position).magnitude > goBackToCenterDistance) {                     			
					if (LevelInformation.instance && LevelInformation.instance.tutorial) {
						// no bad thing will happen...
					} else {
						bounceBack = true;
						targetDirection = (-(Vector2)transform.position).normalized;
					}
				}
			}

			// On boss levels y is kept between 0 and the current stage's levelDistance.
			if (cylinder && BossLevels.instance) { // boss level
				if (!bl) {
					bl = BossLevels.instance;
				}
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



            // Belly collisions are skipped during the one-second ignore window set after a long
            // collision streak.
            if (ignoreCollisionCounter <= 0) {
                foreach (BigBelly bigBelly in currentBigBellies.ToArray()) {
                    if (bigBelly == null) {
                        currentBigBellies.Remove(bigBelly);
                        continue;
                    }
                    float zDist = transform.position.z - bigBelly.transform.position.z;
                    if (Mathf.Abs(zDist) > 5 && !cylinder) { // octury nemaji written at stejnem hloubce nez bigye =( 
                        continue;
                    }
                    float distanceCenter = Vector3.Distance(transform.position, bigBelly.transform.position);
                    // Inside a belly the character is pulled back onto the small radius; for
                    // example, small radius 10 at distance 12 moves it 2 units toward the center.
                    if (bigBelly.characterInside) {
                        if (distanceCenter > bigBelly.bigBellyRadiusSmall && !bigBelly.isInAss(transform.position)) {
                            bounceBack = true;
                            targetDirection = (Vector2)(bigBelly.transform.position - transform.position).normalized;
                            transform.position += (Vector3)targetDirection * (distanceCenter - bigBelly.bigBellyRadiusSmall);
                        }
                        // Leaving past the big radius marks the character as outside.
                        if (distanceCenter > bigBelly.bigBellyRadiusBig) {
                            bigBelly.characterInside = false;
                        }
                    } else {
                        // Outside a belly, entering the big radius pushes it back out: big radius
                        // 10 at distance 8 moves it 2 units away, and collision time is added.
                        if (distanceCenter < bigBelly.bigBellyRadiusBig && !bigBelly.isInAss(transform.position)) {
                            bounceBack = true;
                            targetDirection = (-(Vector2)(bigBelly.transform.position - transform.position)).normalized;
                            transform.position -= (Vector3)targetDirection * (distanceCenter - bigBelly.bigBellyRadiusBig);
                            collisionCounter += Time.deltaTime;
                        }
                        if (distanceCenter < bigBelly.bigBellyRadiusSmall) {
                            bigBelly.characterInside = true;
                        }
                    }
                }
			}
			
			
			// aheadDot above 0 means the target lies in front of the current velocity.
			float aheadDot = Vector2.Dot(targetDirection, vel.normalized);
		
			bool backs = aheadDot > 0;
			
			float dotProduct = Vector2.Dot(targetDirection, leftDirection);
			
			if (move || bounceBack) {
				// With the target ahead, a dead zone of ±0.1 uses a plain turn; with the target
				// behind, any nonzero side commits to a directed turn.
				if (dotProduct > 0.1f || (!backs && dotProduct > 0)) {
					turnLeftTo(dotProduct * 3f, targetDirection);
				} else if (dotProduct < -0.1f || (!backs && dotProduct < 0)) {
					turnRightTo(dotProduct * 3f, targetDirection);
				} else {
					turn(dotProduct * 3f);
				}

				// Throttle grows with distance: 5 units away gives accelerate(2).
				float throttle = Vector2.Distance(followPoint, (Vector2)transform.position);
				throttle *= 0.4f;
				accelerate(throttle);
			} else {
				turn(0f);
				brake();
			}
		}
		
		if (_flash > 0f) {
			_flash += Time.deltaTime * flashRenewSpeed;
			if (_flash >= 1f) {
				_flash = 0f;
			}
		}
		
		// flashEffect counts down in seconds and is kept at 0 or above.
		if (flashEffect > 0f) {
			flashEffect -= Time.deltaTime;
			if (flashEffect < 0f) {
				flashEffect = 0f;
			}
		}
		
		updatePhysics();
		
		if (_nitro > 0f) {
			// Chain flow eases from nitro values back to forward values as _nitro rises; at 0.5 it
			// is halfway between them.
			chain.flowFrequency = chainFlowFrequencyForward + (1f - _nitro) * (chainFlowFrequencyNitro - chainFlowFrequencyForward);
			chain.flowAmplitude = chainFlowAmplitudeForward + (1f - _nitro) * (chainFlowAmplitudeNitro - chainFlowAmplitudeForward);
		}



        // The counter only builds over consecutive pushing frames; more than 2 seconds turns the
        // creature around by π and ignores bellies for 1 second.
        if (collisionCounter == oldCollisionCounter) {
            collisionCounter = 0;
        }
        if (collisionCounter > 2) {
            ignoreCollisionCounter = 1;
            collisionCounter = 0;
            oldCollisionCounter = 0;
            angle += Mathf.PI;
        }
        ignoreCollisionCounter -= Time.deltaTime;
        if (ignoreCollisionCounter < 0) {
            ignoreCollisionCounter = 0;
        }
    }

	/// <summary>
	/// Advances at most one boss stage per call when the points reach the current threshold; at the
	/// last stage the increment is undone.
	/// </summary>
	public void BossLevelUp(int boosPoints) {
		if (bl) {
			if (bl.levelPoints[justABossLevelIterator] <= boosPoints) {
				justABossLevelIterator ++;
			}

            if (justABossLevelIterator == bl.levelPoints.Length) {
                justABossLevelIterator--;
            }
		}
	}
	public void setFollowPoint(Vector2 position) {
		if (goDeep == 0f && goShallow == 0f) {
			followPoint = position;
		}
		
	}
	
	public float chainFlowFrequencyNitro = 16f;
	public float chainFlowAmplitudeNitro = 0.08f;
	
	public float nitroSpeed = 2f;
	
	public float nitroRenewSpeed = 0.75f;
	public float flashRenewSpeed = 0.75f;

    private bool justOnce = true;
	
	/// <summary>
	/// Refuses to start while a transition runs, when a cylinder dive is already below z 5, while
	/// inside a belly, at the deepest layer ((levelsDeep - 1) * 10, so 20 for three layers), or
	/// when a tutorial layer, floor(z / 10) + 1, already reaches the desired level.
	/// </summary>
	public void goDeeper() {
		if (goDeep != 0f || goShallow != 0f) {
			return;
		}
		if (cylinder) {
			if (transform.position.z > 5f) { // ? zjisteni ze jsou v hloub. vzdal. > 5
				return;
			}
		}
		if (!cylinder) {
			foreach (BigBelly bigBelly in currentBigBellies) {
                if (bigBelly == null) {
                    continue;
                }
				if (bigBelly.characterInside) {
					return;
				}
			}
		}
		if (LevelInformation.instance && transform) {
            if (transform.position.z >= (LevelInformation.instance.levelsDeep - 1) * 10f) {
                return;
            }

            if (LevelInformation.instance.tutorial) {
                int layer = (int)(transform.position.z * 0.1f) + 1;
                if (LevelInformation.instance.tutorialDesiredLevel <= layer) {
                    return;
                }
            }
        }
		ZoomFX();
		goDeep = 0.00001f;
		if (oneActivator) {
			oneActivator.layerDeeper();
		}
	}
	
	/// <summary>
	/// Refuses while a transition runs, at z 5 or above the surface, while inside a belly, or in a
	/// tutorial when the current layer is at or below the desired level (z 10 is layer 2).
	/// </summary>
	public void goShallower() {
		if (goDeep != 0f || goShallow != 0f) {
			return;
		}
        if (gameObject == null) {
            return;
        }
        if (gameObject.GetComponent<Transform>() == null) {
            return;
        }
		if (transform.position.z <= 5f) {
			return;
		}
        if (!cylinder) { // 23.07. takhle schvalne napad - stejne se divam u prvni urovne takze neresim ze se hidden maji ukazat, ale kazdopadne nejak rozumne
            foreach (BigBelly bigBelly in currentBigBellies) {
                if (bigBelly == null) {
                    continue;
                }
                if (bigBelly.characterInside) {
                    return;
                }
            }
        }
        if (LevelInformation.instance && LevelInformation.instance.tutorial) {
            int layer = (int)(transform.position.z * 0.1f) + 1;
            if (LevelInformation.instance.tutorialDesiredLevel >= layer) {
                return;
            }
        }
        ZoomFX();
		goShallow = 0.00001f;
		if (oneActivator) {
			oneActivator.layerShallower();
		}
	}
	
	/// <summary>
	/// Only fires when ready; level 10 gives 1.1 times nitroSpeed, so 2.2 times maxSpeed with the
	/// default.
	/// </summary>
	public void nitro(int lev) {
		if (_nitro == 0f) {		
			speed = maxSpeed * nitroSpeed * (1f + lev / 20f * 0.2f);
			_nitro = 0.00001f;
		}
	}
	
	/// <summary>
	/// Level 10 stretches the default 2-second effect to 3 seconds; the FX spawns at the current
	/// position.
	/// </summary>
	public void flash(int lev) {
		if (_flash == 0f) {
			if (flashFX) {
                Instantiate(flashFX, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);

			}
			
			_flash = 0.00001f;
			flashEffect = flashEffectDuration * (1f + lev / 20f);
		}
	}
	
	private void greenEat(int lev) {
		Head.instance.gameObject.GetComponentInChildren<GreenSpecielAbility>().level = lev;
		Head.instance.gameObject.GetComponentInChildren<GreenSpecielAbility>().Run();
	}
	
	/// <summary>
	/// Color 0 (flash) and color 2 (green) need onHead; color 1 (nitro) fires either way; a
	/// playerLevel of 0 disables all of them.
	/// </summary>
	public void specialAbility(bool onHead) {
		if (LevelInformation.instance && LevelInformation.instance.mainMenu) {
			return;
		}
		Head head = chain.chainElements[0].GetComponent<Head>();
		
		int col = head.color;
		
		if (head.playerLevel == 0) { // nemam special ability ??
			return;
		}
		
		if (col == 0 && head.blueSpecialAbilityLevel > 0 && onHead) {
			flash(head.blueSpecialAbilityLevel);
		} else if (col == 1 && head.redSpecialAbilityLevel > 0) {
			nitro(head.redSpecialAbilityLevel);
		} else if (col == 2 && head.greenSpecialAbilityLevel > 0 && onHead) {
			greenEat(head.greenSpecialAbilityLevel);
		}
	}
	
	/// <summary>
	/// Cylinder levels only. A running rise becomes a dive over the remaining distance; for
	/// example, depth 2.25 with goShallow 1 gives goDeep 1.25. In that case goDeeper returns at its
	/// first guard and Update carries the dive on because goDeep is above 0.
	/// </summary>
	public void diveTap(Collider collider) {
		if (!cylinder) {
			return;
		}
		if (goDeep > 0f) {
			return;
		}
		if (goShallow > 0f) {
			goDeep = goDeepDeepness - goShallow;
			// Target depth from the collider: z 20 gives 2.25.
			goDeepDeepness = collider.transform.position.z / 10f + 0.25f;
			goShallow = 0f;
			level--;
			if (cylinder) {
				cylinder.lastCharacterXPos = cylinder.transform.position.x;
			}
		} else {			
			goDeepDeepness = collider.transform.position.z / 10f + 0.25f;
		}
		Vector2 direction = (Vector2)(collider.transform.position - transform.position);
		angle = Angle.getAngle(direction);
		followColliderTransform = collider.transform;
		goDeeper();
	}
	
	public void addBigBelly(BigBelly bb) {
		bigBellies.Add(bb);
	}
	
	// zruseni octopusleveoho levelu
	public void turnOffCylinder() {
		if (cylinder) {
			cylinder.bloodBellyCenter.GetComponent<BigBelly>().characterInside = true;
			cylinder.prepareToDie = true;
			cylinder = null;
			dontChangeLevel = true;
            goDeep = 0;
            goShallow = 0;
        }
    }

    public void cancelDive() {
        if (goDeep > 0) {
            // Reverses a dive into a rise covering the distance already travelled, starting where
            // the dive stopped (on normal levels z is 10 * (level - goShallow) while rising).
            goDeepDeepness = goDeep;
            // Example on a normal level: goDeep 0.3 becomes goShallow 0.7 with level raised by
            // one, keeping z the same.
            goShallow = cylinder ? 0.00001f : 1f - goDeep;
            goDeep = 0;
            level++;
            ZoomFX();
            if (oneActivator) {
                oneActivator.layerShallower();
            }
        }
    }

	/// <summary>
	/// Spawns the zoom effect 8 units toward the camera in z and plays the transition sound unless
	/// it is already playing.
	/// </summary>
	private void ZoomFX() {
	        Instantiate(zoomFX
                , new Vector3(transform.position.x, transform.position.y, transform.position.z - 8f)
                , Quaternion.identity);

       if (!transitionIN.GetComponent<AudioSource>().isPlaying) {
			transitionIN.GetComponent<AudioSource>().Play();
		}
	}
}

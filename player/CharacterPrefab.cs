/*
 * Builds the player's character group prefab once and caches it. The prefab is a two-element
 * chain: "Tail 0" carries the Head and physics, and "Tail 1" is a small tail segment. These are
 * wired to Character, Chain, Head and the tail's TailAdjuster. It also builds separate parentless
 * prefabs that the Head holds for new tails, level heads, level segments and wings. The small
 * helpers here (Asset, FX, Sphere, Sound) also build objects for the other scene builders. The
 * competitive rival's prefab is built last from the finished Head, so the two share effects and
 * prefabs.
 */
using UnityEngine;

// The character group prefab (SpawnCharacter's characterToSpawn) and the prefabs its Head instantiates.
public static partial class Scenes
{
	/// <summary>
	/// Cache for CharacterGroup: every call after the first returns this same prefab instead of
	/// building another.
	/// </summary>
	static GameObject characterGroup;

	/// <summary>
	/// Wraps a new object with Engine.MakeAsset; with no parent it stays at the root of the
	/// hierarchy.
	/// </summary>
	static GameObject Asset(string name, GameObject parent = null)
	{
		var go = Engine.MakeAsset(new GameObject(name));
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	// A blank effect that goes away by itself.
	static GameObject FX(string name)
	{
		var go = Asset(name);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<KillSelf>();
		return go;
	}

	/// <summary>
	/// With trigger true the sphere is an overlap volume; with false it is a solid collider.
	/// </summary>
	static SphereCollider Sphere(GameObject go, float radius, bool trigger)
	{
		var s = go.AddComponent<SphereCollider>();
		s.radius = radius;
		s.isTrigger = trigger;
		return s;
	}

	static AudioSource Sound(GameObject go)
	{
		var a = go.AddComponent<AudioSource>();
		a.clip = new AudioClip();
		return a;
	}

	// A tail segment's "segment/rep" mesh.
	static GameObject Segment(GameObject parent)
	{
		var seg = Asset("segment", parent);
		Asset("rep", seg).AddComponent<SkinnedMeshRenderer>();
		return seg;
	}

	// The head mesh: its animation and the green ability's aura collider, off until used.
	static GameObject HeadLR(GameObject parent)
	{
		var h = Asset("headLR", parent);
		h.AddComponent<MeshRenderer>();
		h.AddComponent<Animation>();
		h.AddComponent<GreenSpecielAbility>();
		Sphere(h, 2, true).enabled = false;
		return h;
	}

	/// <summary>
	/// Puts the same object in all four slots, so the array holds one prefab four times and no
	/// copies.
	/// </summary>
	static GameObject[] Four(GameObject go) { return new[] { go, go, go, go }; }

	public static GameObject CharacterGroup()
	{
		if (characterGroup != null) return characterGroup;
		var root = Asset("Character Group");
		var chr = Asset("Character", root);
		var tail = Asset("Character Tail", root);
		var e0 = Asset("Tail 0", tail);
		var e1 = Asset("Tail 1", tail);
		e1.transform.localScale = Vector3.one * 0.1f;
		Asset("color", e0).AddComponent<MeshRenderer>();
		var headLR = HeadLR(e0);
		Asset("greenEatFX", e0).AddComponent<MeshRenderer>().enabled = false;
		var flow = Asset("flowFX", e0).AddComponent<ParticleEmitter>();
		var dmgSFX = Asset("dmgSFX", e0);
		Sound(dmgSFX);
		Asset("color", e1).AddComponent<MeshRenderer>();
		Segment(e1);
		var transitionIN = Asset("transitionIN", chr);
		Sound(transitionIN);

		root.AddComponent<OnlyOneCharacter>();
		var c = chr.AddComponent<Character>();
		var chain = tail.AddComponent<Chain>();
		var c0 = e0.AddComponent<ChainElement>();
		var c1 = e1.AddComponent<ChainElement>();
		var head = e0.AddComponent<Head>();
		e0.AddComponent<Rigidbody>();
		Sphere(e0, 0.5f, true);
		Sound(e0);
		var trail = e1.AddComponent<TrailRenderer>();
		trail.enabled = false;

		c.chain = chain;
		c.transitionIN = transitionIN;
		c.zoomFX = FX("zoomFX");
		c.flashFX = FX("flashFX");
		c.colorTex = new Texture2D(1, 1);
		c.sparkleTex = new Texture2D(1, 1);
		chain.chainElements = new[] { c0, c1 };
		chain.parent = chr.transform;
		chain.head = head;
		// No TailAdjuster is added in this method; this finds one already on the tail object,
		// which must exist for the assignments below.
		var adj = tail.GetComponent<TailAdjuster>();
		adj.chain = chain;
		adj._head = head;

		// A parentless tail prefab with the same colour mesh and segment as "Tail 1", held by the
		// Head as tailPrefab.
		var tailPrefab = Asset("Tail");
		Asset("color", tailPrefab).AddComponent<MeshRenderer>();
		Segment(tailPrefab);
		head.tailPrefab = tailPrefab.AddComponent<ChainElement>();
		// HeadLR(null) and Segment(null) build one parentless prefab each, repeated in every level
		// slot for all three colours.
		var levelHead = Four(HeadLR(null));
		var levelSegment = Four(Segment(null));
		var wings = Asset("wings");
		wings.AddComponent<MeshRenderer>();
		wings.AddComponent<WingsAdjuster>();
		// Every wing slot for every colour and position shares the one wings prefab.
		head.headWingsR = head.headWingsG = head.headWingsB = head.middleWingsR = head.middleWingsG = head.middleWingsB =
			head.tailWingsR = head.tailWingsG = head.tailWingsB = Four(wings);
		head.levelHeadR = head.levelHeadG = head.levelHeadB = levelHead;
		head.levelSegmentR = head.levelSegmentG = head.levelSegmentB = head.levelBoldSegmentR = head.levelBoldSegmentG =
			head.levelBoldSegmentB = levelSegment;
		head.physicsObject = c;
		head.headAnimation = headLR;
		head.adjuster = adj;
		head.parentChain = chain;
		head.tailTrail = trail;
		head.flowFX = flow;
		head.dmgSFX = dmgSFX;
		head.dmgFX = FX("dmgFX");
		head.chainFX2 = FX("chainFX2");
		var chainFX = Asset("chainFX");
		chainFX.AddComponent<MeshRenderer>();
		chainFX.AddComponent<MyAlpha1>();
		head.chainFX = chainFX;
		// This must run after the Head's effects, tailPrefab, wings and level arrays are set,
		// because CompetitiveAI copies them from it.
		c.competitiveAIPrefab = CompetitiveAI(head);
		return characterGroup = root;
	}

	// The object that spawns the character group when none is alive yet.
	public static void SpawnCharacter()
	{
		// Each call adds a new SpawnCharacter object, but every one of them gets the same cached
		// prefab.
		Obj("SpawnCharacter").AddComponent<global::SpawnCharacter>().characterToSpawn = CharacterGroup();
	}
}

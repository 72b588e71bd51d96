using UnityEngine;

// The level template's richer creatures (a row, a herd, a big one, a biter, a hostile one, a vortex), the spawn manager of remains and the notices.
public static partial class Scenes
{
	static GameObject[] remainsFX, remains;

	// The species of each level's biter, by place on the map: each of those whose achievement Specie reports, once.
	static readonly SpecificSpecie[] LevelSpecies = {
		SpecificSpecie.Other, SpecificSpecie.Fish, SpecificSpecie.Anemone, SpecificSpecie.Jellyfish, SpecificSpecie.Malaria,
		SpecificSpecie.Skeleton, SpecificSpecie.GlassSquid, SpecificSpecie.Bloodbelly, SpecificSpecie.Phantom, SpecificSpecie.Trucheon,
		SpecificSpecie.Other, SpecificSpecie.Other, SpecificSpecie.Nebula, SpecificSpecie.GlowingSquid, SpecificSpecie.Other, SpecificSpecie.Other };

	// Made once: a dieFX of each colour that spawns remains, the remains the SpawnManager pools, and the blinker.
	static void CreaturePrefabs()
	{
		if (remainsFX != null) return;
		remainsFX = new GameObject[3];
		remains = new GameObject[3];
		for (int c = 0; c < 3; c++)
		{
			remainsFX[c] = FX(Colours[c] + "DieFX");
			remainsFX[c].AddComponent<SpawnRemains>().specieColor = (SpecieColor)c;
			var e = remains[c] = Asset(Colours[c] + "Remains");
			Sphere(e, 0.3f, false);
			var s = e.AddComponent<SpecieSmall>();
			s.dieFX = dieFX;
			s.destroy = false;
			s.eatFirst = new Specie[0];
			s.redS = c == 0 ? 1 : 0;
			s.greenS = c == 1 ? 1 : 0;
			s.blueS = c == 2 ? 1 : 0;
		}
		Engine.RegisterPrefab("Prefabs/blinker", FX("blinker"));
	}

	// A slow creature of one colour (0 red, 1 green, 2 blue) worth points of it, eaten from minLevel on.
	static SpecieSmall Small(string name, int colour, GameObject parent, float x, float y, int points, int minLevel = 0)
	{
		var s = Creature(Colours[colour], parent, x, y);
		s.name = name;
		s.redS *= points;
		s.greenS *= points;
		s.blueS *= points;
		s.minLevel = minLevel;
		s.maxSpeed = 1;
		s.dieFX = remainsFX[colour];
		s.GetComponent<SphereCollider>().radius = 1;
		return s;
	}

	static partial void AddCreatures(GameObject root)
	{
		CreaturePrefabs();
		GameObject l0 = root.transform.Find("Layer 0").gameObject, l1 = root.transform.Find("Layer 1").gameObject;
		// 8 apart, more than the eat cooldown swims: 18 points level up from -1, 18 more from 0.
		Small("Red1", 0, l0, 0, 6, 10);
		Small("Red2", 0, l0, 0, 14, 8);
		Small("Green1", 1, l0, 0, 22, 9);
		Small("Green2", 1, l0, 0, 30, 9);
		// The biter opens at the level's place on the map and carries the species of its level.
		int place = Application.loadedLevel - 6;
		Small("Biter", 2, l1, 0, 14, 3, place).specificSpecie = LevelSpecies[place];
		Small("Drifter", 1, l1, 12, 6, 2);

		var hostile = Small("Hostile", 0, l1, -12, 0, 5, 8);
		hostile.tag = "Untagged";
		hostile.state = State.Agressive;
		hostile.maxSpeed = 3;
		hostile.gameObject.AddComponent<AggressiveSpecie>();

		var vortex = Obj("Vortex", l1, 12, 0);
		vortex.AddComponent<Vortex>();
		Sphere(vortex, 1.5f, true);

		var herd = Obj("Herd", l0, -10, 0).AddComponent<HerdBehaviour>();
		for (int i = 0; i < 3; i++)
			Small("Herd" + i, 1, herd.gameObject, -2 * i, -2 * i, 2).gameObject.AddComponent<HerdMember>().herd = herd;

		// Parts 6 apart to the south, the core last; the big one stays put and leaves blue remains.
		var bigGo = Obj("Big", l0, 0, -8);
		bigGo.AddComponent<Rigidbody>();
		var big = bigGo.AddComponent<SpecieBIG>();
		big.dieFX = remainsFX[2];
		big.spawnNewCount = 3;
		big.maxSpeed = big.turningSpeed = 0;
		big.eatFirst = new Specie[0];
		var smoke = Obj("Smoke", bigGo);
		smoke.AddComponent<ParticleEmitter>();
		big.smokeFarter = smoke.AddComponent<SmokeFarter>();
		big.smokeFarter.duration = 2;
		big.elements = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			var part = Small(i < 2 ? "BigPart" + i : "BigCore", 2, bigGo, 0, -6 * i, 3 + i);
			part.isElement = true;
			big.elements[i] = part.gameObject;
		}
		big.elements[2].AddComponent<BigElementEatenLast>().elements = new[] { big.elements[0], big.elements[1] };

		// The notices of level-ups and achievements.
		var note = Obj("Notification").AddComponent<Notification>();
		note.bigBackground = Gui("NoticeBackground", note.gameObject, 0.5f, 0.8f, 500, 100).GetComponent<GUITexture>();
		note.smallBackground = Gui("SmallNoticeBackground", note.gameObject, 0.5f, 0.8f, 300, 50).GetComponent<GUITexture>();
		note.bigText = Text("NoticeText", note.gameObject, 0.5f, 0.83f).GetComponent<GUIText>();
		note.bigRest = Text("NoticeRest", note.gameObject, 0.5f, 0.78f).GetComponent<GUIText>();
		note.smallText = Text("SmallNoticeText", note.gameObject, 0.5f, 0.8f).GetComponent<GUIText>();

		var spawn = Obj("SpawnManager", root).AddComponent<SpawnManager>();
		spawn.redElementPrefab = remains[0];
		spawn.greenElementPrefab = remains[1];
		spawn.blueElementPrefab = remains[2];
	}
}

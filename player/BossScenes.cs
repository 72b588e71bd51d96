using System.Linq;
using UnityEngine;

// Scenes 16 and 17 on the level template: the cylinder level of the giant boss and the squidworm's, each with the menu that ends it.
public static partial class Scenes
{
	static partial void RegisterBossLevels()
	{
		Engine.RegisterScene(16, LevelNames[10], CylinderLevel);
		Engine.RegisterScene(17, LevelNames[11], SquidwormLevel);
	}

	// The template with its creatures counted by no colour (the boss ends the level), and the hidden menu BossDefeaterMenu shows.
	static GameObject BossLevel()
	{
		var root = Level(140, 3);
		foreach (var s in root.GetComponentsInChildren<Specie>()) s.tag = "Untagged";
		var menu = Obj("BossDefeatedMenu");
		Text("BossDefeatedText", menu, 0.5f, 0.7f, "BossDefeated").AddComponent<GUITextGetFromDict>();
		var gui = GameObject.Find("GUI").GetComponent<GUIScript>();
		var layer = new System.Collections.Generic.List<HUDObject>(gui.pauseLayer);
		layer.Add(Button<QuitButton>("BossQuitButton", menu, 0.5f, 0.15f)); // below the pause menu's buttons, shown with it
		gui.pauseLayer = layer.ToArray();
		var pause = gui.pauseMenu.GetComponentInChildren<GamePadButtonsList>();
		pause.PopUps = pause.PopUps.Append(menu).ToArray();
		Pad<GamePadButtonsList>(menu, new MonoBehaviour[] { layer[layer.Count - 1] });
		Obj("BossDefeater").AddComponent<BossDefeaterMenu>().menu = menu;
		menu.SetActiveRecursively(false);
		return root;
	}

	// A part of the boss that the player eats, worth points of red.
	static T Part<T>(string name, GameObject parent, float x, float y, float z, int points) where T : SpecieSmall
	{
		var go = Obj(name, parent, x, y, z);
		Sphere(go, 1, false);
		go.AddComponent<MeshRenderer>();
		var s = go.AddComponent<T>();
		s.dieFX = dieFX;
		s.eatFirst = new Specie[0];
		s.redS = points;
		return s;
	}

	// A ring (BigBelly) whose wall stops a dive outside its openings; its collider, on layer 9, is what a tap dives toward.
	static BigBelly Ring(string name, GameObject parent, float x, float y, float z, float outer, float inner)
	{
		var go = Obj(name, parent, x, y, z);
		go.layer = 9;
		Sphere(go, outer, false);
		var b = go.AddComponent<BigBelly>();
		b.bigBellyRadiusSmall = inner;
		b.asses = new BigBellyAss[0];
		return b;
	}

	// The boss stands in a cylinder whose axis is 20 deep: swimming along x turns it, so x goes round the boss. Two eyes
	// (in rings that close while the eye animation is at its edges) give the points of the upper stage and, once both
	// are eaten, open the head ring (bloodBellyCenter) toward the surface; its two brains end the level.
	static void CylinderLevel()
	{
		BossLevel();
		var bl = Obj("BossLevels").AddComponent<BossLevels>();
		bl.levelPoints = new[] { 40, 100 };
		bl.levelDistance = new[] { 20f, 45f };
		Camera.main.gameObject.AddComponent<CameraShake>();
		var flash = Gui("BigFlash", null, 0.5f, 0.5f, 4096, 4096).AddComponent<BigFlash>();
		flash.fadeInSpeed = flash.fadedSpeed = flash.fadeOutSpeed = 2;
		flash.GetComponent<GUITexture>().enabled = false;
		flash.GetComponent<GUITexture>().color = Color.white;

		var cylGo = Obj("Cylinder", null, 0, 0, 20);
		var cyl = cylGo.AddComponent<Cylinder>();
		var head = Ring("HeadRing", cylGo, 0, 35, 0, 6, 4);
		cyl.bloodBellyCenter = head.transform;
		var opening = Obj("HeadOpening", head.gameObject, 0, 0, -5).AddComponent<BigBellyAss>();
		Part<BossElement>("Brain1", head.gameObject, 0, 0, -1.5f, 5).brain = true;
		Part<BossElement>("Brain2", head.gameObject, 0, 2, 0, 5).brain = true;

		var bossGo = Obj("GiantBoss", cylGo);
		var anim = bossGo.AddComponent<Animation>();
		anim["eye"].length = 5;
		anim.Play("eye"); // the clip the editor plays automatically; Boss.Start moves it to layer 1
		var boss = bossGo.AddComponent<Boss>();
		var eyes = new Eye[2];
		for (int i = 0; i < 2; i++)
		{
			string side = i == 0 ? "L" : "R";
			var ring = Ring("EyeRing" + side, bossGo, i == 0 ? -3 : 3, 8, -8, 4, 3);
			eyes[i] = Obj("EyeBall" + side, ring.gameObject).AddComponent<Eye>();
			eyes[i].headBigBelly = head;
			eyes[i].headBigBellyAsses = new[] { opening };
			Part<BossElement>("Eye" + side, ring.gameObject, 0, 0, 0, 20).toDestroy = eyes[i].gameObject;
			if (i == 0) boss.eyeBelly1 = ring; else boss.eyeBelly2 = ring;
		}
		eyes[0].otherEye = eyes[1];
		eyes[1].otherEye = eyes[0];
	}

	// A still squidworm on layer 0: three segments 7 apart (more than the eat cooldown swims), then its head, eaten last.
	static void SquidwormLevel()
	{
		var l0 = BossLevel().transform.Find("Layer 0").gameObject;
		var wormGo = Obj("Squidworm", l0, 10, -4);
		wormGo.AddComponent<Rigidbody>();
		var worm = wormGo.AddComponent<SpecieBIG>();
		worm.specificSpecie = SpecificSpecie.Squidworm;
		worm.dieFX = dieFX;
		worm.eatFirst = new Specie[0];
		worm.maxSpeed = worm.turningSpeed = 0;
		worm.elements = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			var part = Part<SpecieSmall>(i < 3 ? "SquidwormSegment" + i : "SquidwormHead", wormGo, 7 * i, 0, 0, 3);
			part.isElement = true;
			worm.elements[i] = part.gameObject;
		}
		var head = worm.elements[3];
		head.AddComponent<BigElementEatenLast>().elements = new[] { worm.elements[0], worm.elements[1], worm.elements[2] };
		head.AddComponent<SquidwormHead>();
	}
}

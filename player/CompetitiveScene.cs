using System.Linq;
using UnityEngine;

// The rival of competitive mode: its prefab (Character's competitiveAIPrefab), AI_SPAWNER and the mode checkbox in the levels, the ask popup in the slot menu.
public static partial class Scenes
{
	static GameObject competitiveAI;

	// As the character group: "CompetitiveAI" swims, its chain "Character Tail AI" follows, the head first; prefabs shared with the player's head.
	public static GameObject CompetitiveAI(Head h)
	{
		if (competitiveAI != null) return competitiveAI;
		var root = Asset("Competitive AI");
		var chr = Asset("CompetitiveAI", root);
		var tail = Asset("Character Tail AI", root);
		var e0 = Asset("Tail 0", tail);
		var e1 = Asset("Tail 1", tail);
		e1.transform.localScale = Vector3.one * 0.1f;
		Asset("color", e0).AddComponent<MeshRenderer>();
		var headLR = Asset("headLR", e0);
		headLR.AddComponent<MeshRenderer>();
		headLR.AddComponent<Animation>();
		var flow = Asset("flowFX", e0).AddComponent<ParticleEmitter>();
		var dmgSFX = Asset("dmgSFX", e0);
		Sound(dmgSFX);
		Asset("color", e1).AddComponent<MeshRenderer>();
		Segment(e1);

		var c = chr.AddComponent<CompetitiveAICharacter>();
		var chain = tail.AddComponent<Chain>();
		var c0 = e0.AddComponent<ChainElement>();
		var c1 = e1.AddComponent<ChainElement>();
		var head = e0.AddComponent<CompetitiveAIHead>();
		e0.AddComponent<Rigidbody>();
		Sphere(e0, 0.5f, true);
		var trail = e1.AddComponent<TrailRenderer>();
		trail.enabled = false;

		c.chain = chain;
		c.colorTex = new Texture2D(1, 1);
		c.sparkleTex = new Texture2D(1, 1);
		chain.chainElements = new[] { c0, c1 };
		chain.parent = chr.transform;
		var adj = tail.GetComponent<TailAdjuster>();
		adj.chain = chain;
		adj._head_cai = head;

		head.physicsObject = c;
		head.headAnimation = headLR;
		head.adjuster = adj;
		head.parentChain = chain;
		head.tailTrail = trail;
		head.flowFX = flow;
		head.dmgSFX = dmgSFX;
		head.dmgFX = h.dmgFX;
		head.chainFX = h.chainFX;
		head.chainFX2 = h.chainFX2;
		head.tailPrefab = h.tailPrefab;
		head.headWingsR = head.headWingsG = head.headWingsB = head.middleWingsR = head.middleWingsG = head.middleWingsB =
			head.tailWingsR = head.tailWingsG = head.tailWingsB = h.tailWingsB;
		head.levelHeadR = head.levelHeadG = head.levelHeadB = h.levelHeadB;
		head.levelSegmentR = head.levelSegmentG = head.levelSegmentB = head.levelBoldSegmentR = head.levelBoldSegmentG =
			head.levelBoldSegmentB = h.levelSegmentB;
		return competitiveAI = root;
	}

	// A level's share: where the rival starts and the crown checkbox of the mode (HUD).
	static void AddCompetitive(GUIScript gui)
	{
		Obj("AI_SPAWNER", null, 10, -4);
		gui.Layer1 = new HUDObject[] { ModeCheckbox(0.06f, 0.93f) }.Concat(gui.Layer1).ToArray();
	}

	static CompetitiveAction ModeCheckbox(float x, float y)
	{
		var mode = Gui("CompetitiveAction", null, x, y).AddComponent<CompetitiveAction>();
		mode.gameObjectToActivate = Gui("Crown", mode.gameObject, x, y + 0.05f, 48, 24);
		Label("RivalText", null, x + 0.04f, y, "Rival");
		return mode;
	}

	// The slot menu's share, beside the help popup whose closing shows it: the mode checkbox and the popup that asks whether to race.
	static HUDObject[] AddCompetitiveAsk()
	{
		var popup = Obj("CompetitiveAskPopup");
		popup.AddComponent<CompetitiveAskPopup>();
		Gui("Background", popup, 0.5f, 0.5f, 500, 250);
		Label("AskText", popup, 0.3f, 0.62f, "Race the rival?");
		var check = Gui("DontAskAgain", popup, 0.3f, 0.5f).AddComponent<CheckBoxButton>();
		Label("DontAskAgainText", popup, 0.34f, 0.5f, "Don't ask again");
		var yes = Button<CompetitiveAskCloseAndSavePopupYes>("Yes", popup, 0.4f, 0.38f);
		var no = Button<CompetitiveAskCloseAndSavePopupNo>("No", popup, 0.6f, 0.38f);
		yes.gObject = no.gObject = popup;
		yes.checkBoxToSave = no.checkBoxToSave = check;
		return new HUDObject[] { yes, no, check, ModeCheckbox(0.2f, 0.08f) };
	}

	static GameObject Label(string name, GameObject parent, float x, float y, string key)
	{
		var t = Text(name, parent, x, y, key);
		t.AddComponent<GUITextFromDictionary>();
		return t;
	}
}

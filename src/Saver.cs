/*
 * Holds game options and an array of per-player slots, plus a current slot that most getters and
 * setters read or write. Awake fits the cameras, registers the singleton and loads the prefs file.
 * If loading throws for any reason, Awake falls back to SetDefaults, and OnApplicationQuit writes
 * everything back. The file holds a signature line, a version line, the options, a slot count,
 * then each slot's fields in the fixed order of Slot.WriteText, so reading and writing must change
 * together. Level loads re-run the camera fitting so that wide screens show a centred 16:9
 * viewport.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps options and per-player save slots, persists them as a line-based text file under the
/// persistent data path, and fits camera viewports to wide screens on each level load. One instance
/// survives scene loads; later duplicates destroy themselves in Awake.
/// </summary>
public class Saver : MonoBehaviour {
	/// <summary>
	/// Static flags shared across scenes; ParseCommandLine sets isDeveloper and showDebug from the
	/// command line.
	/// </summary>
	public static bool unlockAllLevels = false;
	public static bool isDeveloper = false;
	public static bool isDemo = false;
	public static bool showDebug = false;

	/// <summary>
	/// ScreenDependentWorldPointToGUI and ScreenDependentWorldPointToGUIText add its x to their
	/// projected screen positions.
	/// </summary>
	public static Vector2 guiTransform = Vector2.zero;
	public static Vector3 guiTransform3 = Vector3.zero;

	/// <summary>
	/// File name that MakeSurePrefsDirectoryExists joins to Application.persistentDataPath.
	/// </summary>
	public const string PREFS_FILE = "Sparkle2Evo.preferences";
	private GameObject mogaManagerObject;
	private bool mogaFound;
	
	/// <summary>
	/// One player's progress and popup flags. WriteText fixes the field order, and ReadText must
	/// consume the fields in exactly that order.
	/// </summary>
	public class Slot
	{
		public string name;
		public int level;
		public int stage4;

		public int red;
		public int green;
		public int blue;

		public int globalRed;
		public int globalGreen;
		public int globalBlue;

		public int color;
		public string gene;

		public string achievements;
		public string levels;
		
		public bool helpPopup;
		public bool competitiveAskPopup;
		public bool competitiveMode;

		public bool firstTime;

		/// <summary>
		/// New slots start with level -1 and every popup and mode flag set to true; all numeric
		/// progress stays 0.
		/// </summary>
		public Slot()
		{
			name = string.Empty;
			gene = string.Empty;
			achievements = string.Empty;
			levels = string.Empty;
			
			level = -1;
			firstTime = true;
			helpPopup = true;
			competitiveAskPopup = true;
			competitiveMode = true;
		}

		/// <summary>
		/// Restores the constructor state for every field except name, which is kept.
		/// </summary>
		public void Reset()
		{
			gene = string.Empty;
			achievements = string.Empty;
			levels = string.Empty;

			level = -1;
			firstTime = true;
			competitiveAskPopup = true;
			competitiveMode = true;
			helpPopup = true;
			stage4 = 0;
			
			red = 0;
			green = 0;
			blue = 0;
			
			globalRed = 0;
			globalBlue = 0;
			globalGreen = 0;
			
			color = 0;
		}

		public void Write(BinaryReader reader)
		{
		}

		public void Read(BinaryReader reader)
		{

		}

		public void WriteText(GameStreamWriter writer)
		{
			writer.WriteLine(name);
			writer.WriteLine(level);
			writer.WriteLine(stage4);

			writer.WriteLine(red);
			writer.WriteLine(green);
			writer.WriteLine(blue);

			writer.WriteLine(globalRed);
			writer.WriteLine(globalGreen);
			writer.WriteLine(globalBlue);

			writer.WriteLine(color);
			writer.WriteLine(gene);

			writer.WriteLine(achievements);
			writer.WriteLine(levels);

			writer.WriteLine(helpPopup);
			writer.WriteLine(competitiveAskPopup);
			writer.WriteLine(competitiveMode);
			writer.WriteLine(firstTime);

		}

		/// <summary>
		/// Mirrors WriteText line for line; any mismatch shifts every later field and every later
		/// slot.
		/// </summary>
		public void ReadText(GameStreamReader reader)
		{
			name = reader.ReadLine();
			level = reader.ReadInt32();
			stage4 = reader.ReadInt32();

			red = reader.ReadInt32();
			green = reader.ReadInt32();
			blue = reader.ReadInt32();			

			globalRed = reader.ReadInt32();
			globalGreen = reader.ReadInt32();
			globalBlue = reader.ReadInt32();
			
			color = reader.ReadInt32();
			gene = reader.ReadLine();

			achievements = reader.ReadLine();
			levels = reader.ReadLine();
			
			helpPopup = reader.ReadBoolean();
			competitiveAskPopup = reader.ReadBoolean();
			competitiveMode = reader.ReadBoolean();

			// Version 11 files have no firstTime line, so firstTime keeps its constructor value of
			// true. Saver.ReadText sets reader.version before any slot is read.
			if(reader.version > VERSION_11 ) {
				firstTime = reader.ReadBoolean();
			}
			// For version 11 files, both competitive flags are overridden to their new-slot value
			// of true, whatever was stored.
			if ( reader.version == VERSION_11 ) {
				competitiveAskPopup = true;
				competitiveMode = true;
			}
		}
	}
	

	/// <summary>
	/// Slot count for new saves only; a loaded file can hold any count, because ReadText sizes the
	/// array from the file.
	/// </summary>
	public const int SLOTS_COUNT = 10;

	/// <summary>
	/// ReadText accepts versions 11, 12 and 13. Versions 11 and 13 share one option layout, while
	/// 12 stores the accelerometer as a boolean.
	/// </summary>
	public const int VERSION_11 = 11;
	public const int VERSION_12 = 12;
	public const int VERSION_CURRENT = 13;

	public const string SIGNATURE = "Sparkle 2 Evo Save Game";

	public string ViolettPrefsPath;
	
	/// <summary>
	/// Version of the file last read, or VERSION_CURRENT after SetDefaults; IsUpgrade compares
	/// against it.
	/// </summary>
	public int currentSourceVersion;
	
	//options
	public bool bloom;
	public bool motionBlur;
	/// <summary>
	/// 0 means no language has been chosen yet, 1 is PL, and SetLang stores -1 for any other
	/// choice.
	/// </summary>
	public static int lang = 0;
	public float volume;
	public float fx;
	public Vector3 accelAxis = Vector3.zero;
	/// <summary>
	/// Stored as a byte; version 12 files held it as a boolean, which is mapped to 1 or 0.
	/// </summary>
	public byte accelerometer = 0;

	/// <summary>
	/// Toggled by Space in developer mode; Update drives Time.timeScale from it.
	/// </summary>
	[NonSerialized]
	public bool isFastForward;
	private bool ispressed;
	
	[NonSerialized]
	public Slot[] slots;
	/// <summary>
	/// Filled by SetDefaults, ClearAllSlots or ReadText. currentSlot is expected to be one of the
	/// elements of slots, and the slot methods find its index by reference.
	/// </summary>
	[NonSerialized]
	public Slot currentSlot;

	private float checked_aspect;

	public static Saver Instance
	{
		get; private set;
	}

	public static bool isSteamAvailable
	{
		get
		{
			return false;
		}
	}	

	public bool IsUpgrade
	{
		get
		{
			// True after loading a file written as version 11 or 12; false after SetDefaults.
			return currentSourceVersion != VERSION_CURRENT;
		}
	}

	private void Awake()
	{
		// A Saver carried over from an earlier scene keeps Instance; a later copy (scene 0 loaded again) goes at once.
		if (Instance) { DestroyImmediate(gameObject); return; }
		// Keeps the device screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Applies the wide-screen camera fitting to the scene that is already open.
		OnLevelWasLoaded(0);

		Time.timeScale = 1f;
		Instance = this;

		// The path must exist before LoadPrefs reads it.
		MakeSurePrefsDirectoryExists();

		if (!LoadPrefs())
		{
			// SetDefaults overwrites every field that ReadText may have set before it threw, so a
			// half-read file leaves no trace.
			SetDefaults();
		}
	}

	private void MakeSurePrefsDirectoryExists()
	{
		try
		{
			// Path separators in both parts are normalised to the platform's own before joining.
			ViolettPrefsPath = Path.Combine(
				Application.persistentDataPath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar),
				PREFS_FILE.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar));

			Debug.Log(string.Format("Prefs file: \"{0}\"", ViolettPrefsPath));

			string dir = Path.GetDirectoryName(ViolettPrefsPath);

			// A failure here is only logged. If the path was never set, the load in Awake throws
			// on it and Awake falls back to defaults.
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}
	}

	private void Start ()
	{
		// Awake already removed any later copy.
		if(Instance != null && Instance != this)
		{
			if(showDebug)
			{
				Debug.LogWarning("DESTROYA!");
			}
			DestroyImmediate(gameObject);
			return;
		}

		// Keeps this object, with its slots and options, alive across scene loads.
		DontDestroyOnLoad(gameObject);

		// Errors while parsing the command line are swallowed so that they cannot stop startup.
		try
		{
			ParseCommandLine();
		}
		catch(Exception)
		{
		}

		
	}

	private bool IsToggleGUISignalPresent
	{
		get
		{
			return Input.GetKey(KeyCode.Tab) || Input.touchCount == 4;
		}
	}

	private void Update()
	{
		if (isDeveloper)
		{
			if (Input.GetKeyDown(KeyCode.Space))
			{
				isFastForward = !isFastForward;
			}

			// Speed changes only at the extremes. Fast-forward lifts any scale below 2 to 10, and
			// turning it off drops any scale above 8 back to 1, so values from 2 to 8 set
			// elsewhere are left alone.
			if (isFastForward)
			{
				if (Time.timeScale < 2f)
				{
					Time.timeScale = 10f;
				}
			}
			else
			{
				if (Time.timeScale > 8f)
				{
					Time.timeScale = 1f;
				}
			}
		}
	}

	private void ParseCommandLine()
	{
		if(showDebug)
		{
			Debug.Log("Parsing command line: " + Environment.CommandLine);
		}

		// Each switch is a substring test on the whole command line.
		isDeveloper = Environment.CommandLine.Contains("--developer");

		bool cleanup = Environment.CommandLine.Contains("--cleanup");

		showDebug = Environment.CommandLine.Contains("--logmeplenty");
		
		// --cleanup wipes PlayerPrefs and replaces the slots loaded in Awake with empty ones while
		// keeping the options. The prefs file changes only when SavePrefs next runs, for example
		// on quit.
		if(cleanup)
		{
			if(showDebug)
			{
				Debug.Log("Cleaning registry values");
			}

			PlayerPrefs.DeleteAll();
			ClearAllSlots();
		}

		if(showDebug)
		{
			Debug.Log("Developer: " + isDeveloper);
		}
	}

	public void UnSetSlot()
	{
		currentSlot = slots[0];
	}

    /// <summary>
    /// An index outside the range 0 to slots.Length - 1 throws.
    /// </summary>
    public void SetSlotName(int slotIndex) 
    {
        currentSlot = slots[slotIndex];
    }

    public string GetName(int slotIndex)
    {
        return slots[slotIndex].name;
    }

	public void SetName(string name, int slotIndex)
	{
		// The name is stored trimmed, so surrounding spaces never reach the file.
		slots[slotIndex].name = name.Trim();
	}

	/// <summary>
	/// Unlike SetDefaults, this leaves the options untouched.
	/// </summary>
	public void ClearAllSlots()
	{
		slots = new Slot[SLOTS_COUNT];
		
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i] = new Slot();
		}

		currentSlot = slots[0];
	}

	public int GetLevel()
	{
		return currentSlot.level;
	}

	public int GetGlobalRed()
	{
		return currentSlot.globalRed;
	}
	
	public int GetGlobalGreen()
	{
		return currentSlot.globalGreen;
	}
	
	public int GetGlobalBlue()
	{
		return currentSlot.globalBlue;
	}

	public int GetRed()
	{
		return currentSlot.red;
	}
	
	public int GetGreen()
	{
		return currentSlot.green;
	}
	
	public int GetBlue()
	{
		return currentSlot.blue;
	}

	public int GetColor()
	{
		return currentSlot.color;
	}

	public int GetStage4()
	{
		return currentSlot.stage4;
	}

	public string GetGene()
	{
		return currentSlot.gene;
	}

	/// <summary>
	/// Pushes the current slot's stored achievements string into AchievementsForGC; SetAchivments
	/// does the reverse.
	/// </summary>
	public void GetAchivments()
	{
		AchievementsForGC.instance.GetFromSave(currentSlot.achievements);
	}

	public string GetLevels()
	{
		return currentSlot.levels;
	}

	public float GetVolume()
	{
		return volume;
	}

	public float GetFX()
	{
		return fx;
	}

	public byte GetAccelerometer()
	{
		return accelerometer;
	}

	public Vector3 GetAccAxis()
	{
		return accelAxis;
	}

	public bool GetHelpPopup()
	{
		return currentSlot.helpPopup;
	}
	public bool GetCompetitiveAskPopup(){
		return currentSlot.competitiveAskPopup;
	}
	public bool GetCompetitiveMode(){
		return currentSlot.competitiveMode;
	}

	public bool GetFirstTime()
	{
		return currentSlot.firstTime;
	}

	public bool GetMotionBlur()
	{
		return motionBlur;
	}
	
	public void SetMotionBlur(bool value)
	{
		motionBlur = value;
	}

	public bool GetBloom()
	{
		return bloom;
	}
	
	public void SetBloom(bool value)
	{
		bloom = value;
	}

	public static string GetLang()
	{
		// Any value other than 1, including the unset 0, reads as EN.
		switch(lang)
		{
		case 1:
			return "PL";
		default:
			return "EN";
		}
	}

	public static bool IsLangSet()
	{
		return lang != 0;
	}

	public static void SetLang(string langName)
	{
		// Any name other than exactly PL stores -1, which still counts as set in IsLangSet.
		if(langName == "PL")
			lang = 1;
		else
			lang = -1;
	}

	public void SetHelpPopup(bool value)
	{
		currentSlot.helpPopup = value;
	}
	public void SetCompetitiveAskPopup(bool value){
		currentSlot.competitiveAskPopup = value;
	}
	public void SetCompetitiveMode(bool value){
		currentSlot.competitiveMode = value;
	}

	public void SetLevel(int value)
	{
		currentSlot.level = value;
	}

	public void SetGlobalRed(int value)
	{
		currentSlot.globalRed = value;
	}
	
	public void SetGlobalGreen(int value)
	{
		currentSlot.globalGreen = value;
	}

	public void SetGlobalBlue(int value)
	{
		currentSlot.globalBlue = value;
	}

	public void SetRed(int value)
	{
		currentSlot.red = value;
	}

	public void SetGreen(int value)
	{
		currentSlot.green = value;
	}

	public void SetBlue(int value)
	{
		currentSlot.blue = value;
	}

	public void SetColor(int value)
	{
		currentSlot.color = value;
	}

	public void SetGene(string value)
	{
		currentSlot.gene = value;
	}

	public void SetAchivments()
	{
		currentSlot.achievements = AchievementsForGC.instance.PrepareToSave();
	}

	public void SetLevels(string value)
	{
		currentSlot.levels = value;
	}

	public void SetStage4(int value)
	{
		currentSlot.stage4 = value;
	}

	public void SetVolume(float value)
	{
		volume = value;
	}

	public void SetFX(float value)
	{
		fx = value;
	}

	public void SetAccelerometer(byte value)
	{
		accelerometer = value;
	}

	public void SetAccAxis(Vector3 value)
	{
		accelAxis = value;
	}

	public void SetFirstTime(bool value = true)
	{
		currentSlot.firstTime = value;
	}

	public string GetName()
    {
        return currentSlot.name;
    }

	/// <summary>
	/// Replaces the current slot with a fresh one at the same index and keeps only the player name.
	/// If currentSlot is not in the array, slot 0 is reset instead and no name is kept.
	/// </summary>
	public void ClearSlot()
	{
		int index = Array.IndexOf(slots, currentSlot);
		
		if (index >= 0)
		{
			string name = currentSlot.name;
			slots[index] = new Slot();
			currentSlot = slots[index];
			currentSlot.name = name;
		}
		else
		{
			Debug.LogWarning("Ouch", this);
			slots[0] = new Slot();
			currentSlot = slots[0];
		}
	}

	/// <summary>
	/// Works like ClearSlot, but the name is cleared as well, so the slot becomes empty.
	/// </summary>
	public void RemoveSlot()
	{
		int index = Array.IndexOf(slots, currentSlot);
		
		if (index >= 0)
		{
			slots[index] = new Slot();
			currentSlot = slots[index];
		}
		else
		{
			Debug.LogWarning("Ouch_666", this);
			slots[0] = new Slot();
			currentSlot = slots[0];
		}
	}

	public void DeleteSlot()
	{
		ClearSlot();
	}

	/// <summary>
	/// Returns false instead of throwing; a missing file, a bad signature, an unknown version or a
	/// malformed line all end here.
	/// </summary>
	public bool LoadPrefs()
    {
		bool success = false;
		
		try
		{
			LoadPrefs_Internal();
			success = true;
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}

		if (success)
		{
			Debug.Log("Reading preferences: SUCCESS");
        }
		else
		{
			Debug.LogWarning("Reading preferences: FAILED");
		}

		return success;
    }

	private void LoadPrefs_Internal()
	{
		byte[] bytes = File.ReadAllBytes(ViolettPrefsPath);
		
		using (GameStreamReader reader = new GameStreamReader(new MemoryStream(bytes)))
		{
			ReadText(reader);
		}
	}

	/// <summary>
	/// Returns failure instead of throwing. The exception is always logged, but the status messages
	/// appear only with showDebug.
	/// </summary>
	public bool SavePrefs()
	{
		bool success = false;

		try
		{
			SavePrefs_Internal();
			success = true;
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}

		if (success)
		{
			if(showDebug)
			{
				Debug.Log("Writing preferences: SUCCESS");
			}
		}
		else
		{
			if(showDebug)
			{
				Debug.LogWarning("Writing preferences: FAILED");
			}
		}

		return success;
	}

	private void SavePrefs_Internal()
	{
		// Serialises to memory first, so the file on disk is written only after WriteText finishes
		// without error.
		using (MemoryStream ms = new MemoryStream())
		{
			using (GameStreamWriter writer = new GameStreamWriter(ms))
			{
				WriteText(writer);
				
				writer.Flush();
				
				File.WriteAllBytes(ViolettPrefsPath, ms.ToArray());
			}
		}
	}

	/// <summary>
	/// Used when no valid file could be read. It also marks the data as current, so IsUpgrade is
	/// false.
	/// </summary>
	public void SetDefaults()
	{
		bloom = true;
		motionBlur = true;
		lang = 0;
		volume = 1f;
		fx = 1f;
		accelAxis = Vector3.zero;
		accelerometer = 0;
		currentSourceVersion = VERSION_CURRENT;
		
		slots = new Slot[SLOTS_COUNT];
		
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i] = new Slot();
		}

		currentSlot = slots[0];
	}
	
	protected void ReadText(GameStreamReader reader)
	{
		string signature = reader.ReadLine();
		
		// The first line must equal SIGNATURE exactly; otherwise nothing else is read.
		if (signature != SIGNATURE)
		{
			throw new UnityException(string.Format("Invalid signature \"{0}\" != \"{1}\"", SIGNATURE, signature));
		}
		
		int version = Convert.ToInt32(reader.ReadLine());
		// Stored on the reader so that each Slot.ReadText can branch on it.
		reader.version = version;
		currentSourceVersion = version;
		
		switch(version)
		{
			// Version 12 differs only in the accelerometer line, which is read as a boolean and
			// mapped to 1 or 0.
			case VERSION_12:
				bloom = reader.ReadBoolean();
				motionBlur = reader.ReadBoolean();
				lang = reader.ReadInt32();
				volume = reader.ReadSingle();
				fx = reader.ReadSingle();
			accelerometer = (byte)(reader.ReadBoolean()?1:0);
				accelAxis = reader.ReadVector3();
				
				int count2 = reader.ReadInt32();
				// The array takes the file's count, not SLOTS_COUNT. A count of 0 makes slots[0]
				// throw, and LoadPrefs treats that as a failed load.
				slots = new Slot[count2];
				
				for (int i = 0; i < count2; i++)
				{
					slots[i] = new Slot();
					slots[i].ReadText(reader);
				}
				
				currentSlot = slots[0];
			break;
				
			// Versions 11 and 13 share this option layout; Slot.ReadText handles their slot
			// differences.
			case VERSION_11:
			case VERSION_CURRENT:
				bloom = reader.ReadBoolean();
				motionBlur = reader.ReadBoolean();
				lang = reader.ReadInt32();
				volume = reader.ReadSingle();
				fx = reader.ReadSingle();
				accelerometer = reader.ReadByte();
				accelAxis = reader.ReadVector3();
				
				int count = reader.ReadInt32();
				slots = new Slot[count];
				
				for (int i = 0; i < count; i++)
				{
					slots[i] = new Slot();
					slots[i].ReadText(reader);
				}
				
				currentSlot = slots[0];
			break;
			
			default:
				throw new UnityException("Invalid prefs file version");
		}
	}

	protected void WriteText(GameStreamWriter writer)
	{
		writer.WriteLine(SIGNATURE);					   
		// Always writes the current version, so an older file is upgraded on its next save.
		writer.WriteLine(VERSION_CURRENT);
		
		writer.WriteLine(bloom);
		writer.WriteLine(motionBlur);
		writer.WriteLine(lang);	
		writer.WriteLine(volume);
		writer.WriteLine(fx);
		writer.WriteLine((int)accelerometer);
		writer.WriteLine(accelAxis);

		// The count comes first so that ReadText can size the array before reading the slots.
		writer.WriteLine(slots.Length);
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].WriteText(writer);
		}
	}

	private void OnApplicationQuit()
    {
        Debug.Log("Exiting game...");
        Instance.SavePrefs();
    }

    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }

	/// <summary>
	/// Called by Unity after each scene load and once from Awake.
	/// </summary>
	public void OnLevelWasLoaded(int level)
	{
		DontDestroyCamera.Instance.Check();

		this.checked_aspect = (float)Screen.width / (float)Screen.height;

		if(showDebug)
		{
			Debug.Log("OnLevelWasLoaded " + level + " , " + this.checked_aspect);
		}
		
		Camera[] cams = Camera.allCameras;
		if (cams.Length == 0)
		{
			if(showDebug)
			{
				Debug.Log ("No cams");
			}

			return;
		}

		float width = 4f;
		float pos = 0f;

		// The first camera gets a full rect first, so its aspect is measured over the whole
		// screen.
		cams[0].rect = new Rect(0f, 0f, 1f, 1f);
		if (cams[0].aspect > (16f / 9f))
		{
			// Width in units where the screen height is 9; for example, an aspect of 2.0 gives 18,
			// against the 16 a 16:9 view needs.
			width = cams[0].aspect * 9f;
		}
		// Turns the extra width into a viewport offset and width. For 18, pos = (18 - 16) / 2 / 18
		// ≈ 0.056 and width = 1 - 2 × 0.056 ≈ 0.889, which gives a centred 16:9 strip. At 16:9 or
		// narrower these values are never applied.
		pos = (width - 16f) / 2f / width;
		width = 1f - 2f * pos;

		for (int i = 0; i < cams.Length; i++)
		{
			// A camera named CleanCamera keeps its own rect.
			if (cams[i].name.Equals("CleanCamera"))
				continue;

			// Only cameras wider than 16:9 are narrowed; the others keep their current rect.
			if (cams[i].aspect > (16f / 9f))
			{
				cams[i].rect = new Rect(pos, 0f, width, 1f);
			}
		}

		DontDestroyCamera.Instance.Check();
	}
	
	public int GetCurrentSlotIndex()
	{
		// Search by reference; returns -1 when currentSlot is not one of the slots.
		int index = Array.IndexOf(slots, currentSlot);
		
		if (index >= 0)
		{
			return index;
		}
		else
		{
			return -1;
		}
	}  
}

// Stand-in for the Unity engine (nothing is drawn): Application (levels, URLs, data path) and Resources.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor => false;
		public static bool isLoadingLevel { get; internal set; }
		public static string persistentDataPath => Engine.PersistentDataPath;
		// Done by Engine.Frame at the end of the frame.
		public static void LoadLevel(string name) => Engine.pendingLoad = name;
		public static void LoadLevel(int index) => Engine.pendingLoad = index;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset))
			{
				var file = Path.Combine(Engine.ResourcesPath, path + ".txt");
				return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file), name = Path.GetFileName(path) } : null;
			}
			return Engine.prefabs.TryGetValue(path, out var g) ? g : null;
		}
	}
}

// Stand-in for the Unity engine (nothing is drawn): Debug, PlayerPrefs, attributes and animation states.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Always true here, while Unity reports true only in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild => true;
		public static void Log(object message) => Console.WriteLine(message ?? "Null");
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + (message ?? "Null"));
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + (message ?? "Null"));
		public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message
			+ (exception is System.IO.IOException ? "" : " " + (exception.StackTrace ?? "").Split('\n')[0].Trim()));
	}

	/// <summary>
	/// Only int values exist here, held in memory for the life of the process. Unity's PlayerPrefs
	/// also stores floats and strings and keeps them on disk between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static void DeleteAll() => ints.Clear();
		public static void SetInt(string key, int value) => ints[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type requiredComponent;
		public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public class TrackedReference
	{
		public static bool operator ==(TrackedReference x, TrackedReference y) => ReferenceEquals(x, y);
		public static bool operator !=(TrackedReference x, TrackedReference y) => !ReferenceEquals(x, y);
		public static implicit operator bool(TrackedReference exists) => exists is not null;
	}

	public enum AnimationBlendMode { Blend, Additive }

	// Time runs on read: a playing state's normalizedTime grows with Time.time * speed / length.
	public sealed class AnimationState : TrackedReference
	{
		public string name { get; set; }
		public int layer { get; set; }
		public float speed { get; set; } = 1;
		public float length = 1;
		public AnimationBlendMode blendMode { get; set; }
		public bool playing;
		float startTime, startNormalized;
		public float normalizedTime
		{
			get => playing ? startNormalized + (Time.time - startTime) * speed / length : startNormalized;
			set { startNormalized = value; startTime = Time.time; }
		}
		internal void Play() { if (!playing) { startTime = Time.time; playing = true; } }
		internal void Stop() { playing = false; startNormalized = 0; }
		internal AnimationState Copy() => (AnimationState)MemberwiseClone();
		public override string ToString() => name;
	}
}

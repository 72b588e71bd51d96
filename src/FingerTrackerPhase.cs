using UnityEngine;

// Phase of a tracked finger in the current frame.
public enum FingerTrackerPhase { Began, Moving, Ended }

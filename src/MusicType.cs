using UnityEngine;

// Which volume a VolumeAdjusterSlider sets: effects or music.
public enum MusicType { FX, Music }

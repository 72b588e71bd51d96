using UnityEngine;

// Colour of the small elements SpawnManager hands out.
public enum SpecieColor { Red, Green, Blue }

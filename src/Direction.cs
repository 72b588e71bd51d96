using UnityEngine;

// Roaming direction of a Specie; the four values are 0 to 3, so (Direction)(int)(Random.value*4) picks one.
public enum Direction { Forward, Left, Right, Stop }

using UnityEngine;

// Behaviour of a Specie: roams, or chases the character.
public enum State { Neutral, Agressive }

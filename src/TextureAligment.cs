using UnityEngine;

// Screen anchor of a ScreenDependentRect/Text/Texture, in the order their switches list them.
public enum TextureAligment { upperLeft, upperRight, upperCenter, middleLeft, middleRight, middleCenter, lowerLeft, lowerRight, lowerCenter }

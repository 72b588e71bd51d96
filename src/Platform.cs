using UnityEngine;

// Target platform that PlatformChooser picks and PlatformDependent switches on.
public enum Platform { Editor, Android, IPhone, IPhone4Gen, Ipad1, Ipad2, PC }

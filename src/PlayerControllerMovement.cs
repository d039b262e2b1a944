/*
 * Declares enums for a treadmill's direction and a movement axis.
 */
using System;
using UnityEngine;
using XInputDotNetPure;
using Random = UnityEngine.Random;

public enum TreadmillDirection {
    Right,
    Left,
}

public enum MoveDirection {
    horizontal,
    vertical,
}

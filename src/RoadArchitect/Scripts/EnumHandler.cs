/*
 * Declares two serializable enums, one of marker kinds and one of the axes x, y and z.
 */
using System;

[Serializable]
public enum MarkerType
{
    Smooth,
    Transform,
    Beizer,
    BeizerCorner,
    Corner
}

[Serializable]
public enum SplineBendAxis
{
    x,
    y,
    z
}

using UnityEngine;

/// <summary>
/// One particle of the fishing line's verlet simulation; a class, so Verlet moves it in place.
/// </summary>
public class Point
{
    public Vector3 Pos;
    public Vector3 OldPos;
    public Vector3 Acceleration;
}

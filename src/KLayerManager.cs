/*
 * Names the integer layer numbers used by scene objects, so code can compare GameObject.layer
 * against these constants, as the level-end trigger does with Player.
 */
using UnityEngine;

public class KLayerManager
{
    public const int Default = 0;

    public const int Gui = 8;

    public const int Player = 9;

    public const int Floor = 10;

    public const int Wall = 11;

    public const int Debris = 12;

    public const int Ammo = 14;

    public const int Green = 16;

    public const int Red = 17;

    public const int Dummy = 18;

    public const int IgnoreRayRed = 19;

    public const int Trigger = 21;

    public const int GreenWall = 22;
}

/*
 * Serializable pivot setting; the private constructor defaults to a preset left-top pivot with
 * zero offset.
 */
using UnityEngine;

[System.Serializable]
public class KGuiPivot
{
    public bool kIsPreset = true;
    public KGuiPivotType kType;
    public Vector2 kPivotOffset;
    private KGuiPivot()
    {
        kIsPreset = true;
        kType = KGuiPivotType.K_GUI_LEFT_TOP;
        kPivotOffset = new Vector2(0,0);
    }
}

/*
 * Draws editor gizmos for a layout ruler around this object's position. The plane chosen in kAxis
 * decides which pair of world axes the cross-hair rays and the ruler lines run along. Each
 * KRulerObject in kRulerList adds one line through the object, moved sideways by kRulerOffset.
 * That line runs kRulerLength in both directions, horizontal or vertical in the plane, and is
 * drawn in the ruler's own colour. Nothing is drawn while kIsShowRuler is off.
 */
using UnityEngine;

public class KGUIRuler : MonoBehaviour
{
    public KGUIAxis kAxis;
    public bool kIsShowRuler = true;
    public bool kIsShowRulerAxis = true;
    public float kRulerAxisLength = 25.0f;
    public Color kRulerAxisColor = Color.red;
    public System.Collections.Generic.List<KRulerObject> kRulerList = new System.Collections.Generic.List<KRulerObject>();
    /// <summary>
    /// Rows hold the directions for the XY, ZY and ZX planes, in the same pairing the axis switch
    /// uses, and are picked by casting kAxis to int. Columns 0 and 1 run horizontally, and columns
    /// 2 and 3 run vertically.
    /// </summary>
    Vector3[,] kAxisVectors = new Vector3[,] 
    {
        {
         Vector3.right, Vector3.left, Vector3.down, Vector3.up,
        },
        {
         Vector3.forward, Vector3.back, Vector3.down, Vector3.up,
        },
        {
         Vector3.right, Vector3.left, Vector3.forward, Vector3.back,
        },
    };
    public void AddRuler()
    {
    }
    public void RemoveRuler()
    {
    }
    void OnDrawGizmos()
    {
        if (kIsShowRuler)
        {
            if (kIsShowRulerAxis)
            {
                Gizmos.color = kRulerAxisColor;
                // The four rays form a cross spanning 2 * kRulerAxisLength along each axis of the
                // plane, which is 50 units with the default of 25.
                switch(kAxis)
                {
                    case KGUIAxis.KGUI_XY:
                      Gizmos.DrawRay(transform.position, Vector3.down * kRulerAxisLength);
                      Gizmos.DrawRay(transform.position, Vector3.right * kRulerAxisLength);
                      Gizmos.DrawRay(transform.position, Vector3.up * kRulerAxisLength);
                      Gizmos.DrawRay(transform.position, Vector3.left * kRulerAxisLength);
                    break;
                    case KGUIAxis.KGUI_ZY:
                      Gizmos.DrawRay(transform.position, Vector3.down * kRulerAxisLength);
                      Gizmos.DrawRay(transform.position, Vector3.forward * kRulerAxisLength);
                      Gizmos.DrawRay(transform.position, Vector3.up * kRulerAxisLength);
                      Gizmos.DrawRay(transform.position, Vector3.back * kRulerAxisLength);
                    break;
                    case KGUIAxis.KGUI_ZX:
                      Gizmos.DrawRay(transform.position, Vector3.forward * kRulerAxisLength);
                      Gizmos.DrawRay(transform.position, Vector3.right * kRulerAxisLength);
                      Gizmos.DrawRay(transform.position, Vector3.back * kRulerAxisLength);
                      Gizmos.DrawRay(transform.position, Vector3.left * kRulerAxisLength);
                    break;
                }
            }
            // Rulers are drawn even when the axis cross is hidden; only kIsShowRuler turns them
            // off.
            foreach (KRulerObject kRuler in kRulerList)
            {
                if (kRuler.kIsHorizontal)
                {
                    Gizmos.color = kRuler.kGizmoColor;
                    Vector3 vPos = transform.position;
                    // Horizontal lines are shifted along the plane's vertical axis: y for XY and
                    // ZY, z for ZX.
                    switch(kAxis)
                    {
                        case KGUIAxis.KGUI_XY:
                          {
                              vPos.y += kRuler.kRulerOffset;
                          }
                        break;
                        case KGUIAxis.KGUI_ZX:
                          {
                              vPos.z += kRuler.kRulerOffset;
                          }
                        break;
                        case KGUIAxis.KGUI_ZY:
                          {
                              vPos.y += kRuler.kRulerOffset;
                          }
                        break;
                    }                
                    // Example on XY with offset 2 and length 10: the line runs from x-10 to x+10
                    // at height y+2, measured from the object's position.
                    Gizmos.DrawRay(vPos, kAxisVectors[(int)kAxis,0] * kRuler.kRulerLength);
                    Gizmos.DrawRay(vPos, kAxisVectors[(int)kAxis,1] * kRuler.kRulerLength);
                }
                else
                {
                    Gizmos.color = kRuler.kGizmoColor;
                    Vector3 vPos = transform.position;
                    // Vertical lines are shifted along the plane's horizontal axis: x for XY and
                    // ZX, z for ZY.
                    switch(kAxis)
                    {
                        case KGUIAxis.KGUI_XY:
                          {
                              vPos.x += kRuler.kRulerOffset;
                          }
                        break;
                        case KGUIAxis.KGUI_ZX:
                          {
                              vPos.x += kRuler.kRulerOffset;
                          }
                        break;
                        case KGUIAxis.KGUI_ZY:
                          {
                              vPos.z += kRuler.kRulerOffset;
                          }
                        break;
                    }                
                    Gizmos.DrawRay(vPos, kAxisVectors[(int)kAxis,2] * kRuler.kRulerLength);
                    Gizmos.DrawRay(vPos, kAxisVectors[(int)kAxis,3] * kRuler.kRulerLength);
                }
            }
        }
    }    
}

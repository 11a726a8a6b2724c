/*
 * Static geometry test for whether a point lies inside or on a sphere.
 */
using UnityEngine;

public class KGeomentry
{
    public KGeomentry()
    {

    }

    public static bool IsPointInsideSphere(Vector3 point, Vector3 center, float radius)
    {
        float dist_square = radius * radius;
        /*Calculate Distance*/
        float dx = point.x - center.x;
        float dy = point.y - center.y;
        float dz = point.z - center.z;
        // Comparing squares avoids a square root: radius 2 and offset (1,1,1) give 3 <= 4, so the
        // point is inside.
        if ((dx * dx) + (dy * dy) + (dz * dz) <= dist_square)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

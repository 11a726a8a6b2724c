/*
 * Stores a rectangle as min and max corners; the parameterless constructor gives the unit square
 * from (0,0) to (1,1).
 */
using UnityEngine;

public class KGuiRect
{
    float xMin;
    float yMin;
    float xMax;
    float yMax;
    public KGuiRect()
    {
        xMin = 0f;
        yMin = 0f;
        xMax = 1.0f;
        yMax = 1.0f;
    }
    public KGuiRect(float _xMin, float _yMin, float _xMax, float _yMax)
    {
        xMin = _xMin;
        yMin = _yMin;
        xMax = _xMax;
        yMax = _yMax;
    }

    public bool Contains(float x, float y)
    {
        return false;
    }

}

/*
 * Splits the area above a grid origin into horizontal rows and finds which row a position lies in.
 * Row boundaries are the cumulative kOffset.y values of kRowGridList. CheckEvent raises
 * kGridChangeEvent with the row's left x and bottom y when the position enters a different row.
 * Both GetY overloads return a row's bottom y, found either by index or by position, and 0 when
 * nothing matches.
 */
using UnityEngine;

public class KCameraGrid : KGUIGrid
{
    private int kCurrentRowGrid = -1;

    private int kPreviousRowGrid = -1;

    private int kCurrentColumnGrid = -1;

    public KCameraGrid()
        : base()
    {

    }

    #region GrideEvent

    public event ChangeInGridEventDelegate kGridChangeEvent;


    #endregion


    public void CheckEvent(Vector3 position)
    {
        for (int i = 0; i < kRowGridList.Count; i++)
        {

            Vector3 size = new Vector3(kWidthOfTheGridArea, kHeightOfTheGridArea, 1);
            Vector3 center = KGridTransform != null ? KGridTransform.position : transform.position;

            // Row i spans from the previous row's offset y (0 for the first row) up to its own,
            // and is kWidthOfTheGridArea wide from the origin x. With offsets 5 and 12 at origin
            // (0,0), the point (1,7) falls in row 1 and the event receives (0,5).
            Rect r = new Rect(center.x, center.y + (i == 0 ? 0 : kRowGridList[i - 1].kOffset.y), size.x, kRowGridList[i].kOffset.y - (i == 0 ? 0 : kRowGridList[i - 1].kOffset.y));

            // Rect.Contains includes the lower edge and excludes the upper one, so y = 5 belongs
            // to row 1, not row 0.
            if (r.Contains(position))
            {
                if (kCurrentRowGrid != i)
                {
                    kCurrentRowGrid = kPreviousRowGrid;
                    kCurrentRowGrid = i;
                    if (kGridChangeEvent != null)
                    {
                        kGridChangeEvent.Invoke(center.x, center.y + (i == 0 ? 0 : kRowGridList[i - 1].kOffset.y));
                    }
                }

            }
        }

    }

    public float GetY(int gridindex)
    {
        if (gridindex >= 0 && gridindex < kRowGridList.Count)
        {
            Vector3 size = new Vector3(kWidthOfTheGridArea, kHeightOfTheGridArea, 1);
            Vector3 center = KGridTransform != null ? KGridTransform.position : transform.position;

            return center.y + (gridindex == 0 ? 0 : kRowGridList[gridindex - 1].kOffset.y);

        }
        // An out-of-range index also returns 0, which cannot be told apart from a row whose bottom
        // is at y 0.
        return 0.0f;
    }

    public float GetY(Vector3 position)
    {
        for (int i = 0; i < kRowGridList.Count; i++)
        {

            Vector3 size = new Vector3(kWidthOfTheGridArea, kHeightOfTheGridArea, 1);
            Vector3 center = KGridTransform != null ? KGridTransform.position : transform.position;


            Rect r = new Rect(center.x, center.y + (i == 0 ? 0 : kRowGridList[i - 1].kOffset.y), size.x, kRowGridList[i].kOffset.y - (i == 0 ? 0 : kRowGridList[i - 1].kOffset.y));

            if (r.Contains(position))
            {
                return center.y + (i == 0 ? 0 : kRowGridList[i - 1].kOffset.y);
            }
        }
        return 0.0f;
    }

    public delegate void ChangeInGridEventDelegate(float x, float y);




}

/*
 * Keeps via points ordered by world x: Awake sorts them once with the comparer below, then calls
 * each point's OnCreate, so all index lookups afterwards run left to right. Neighbour lookups wrap
 * at the ends, and the searches return null for an empty list through GetWaypoint's range check.
 */
using UnityEngine;
using System.Collections.Generic;

public class FenviViaPointManager : MonoBehaviour
{
	public List<FenviViaPoint> fenviViaPoints = new List<FenviViaPoint>();
	
	public void Awake()
	{
		// List.Sort is not stable, so points with equal x may swap places.
		fenviViaPoints.Sort(new SortWayPointByAccending());
		for (int i = 0; i < fenviViaPoints.Count; ++i)
		{
			FenviViaPoint waypoint = fenviViaPoints[i];
			waypoint.OnCreate();
		}
	}
	
	public FenviViaPoint GetWaypoint(int index)
	{
		if (index >= 0 && index < fenviViaPoints.Count)
		{
			return fenviViaPoints[index];
		}
		return null;
	}
	
	public FenviViaPoint GetWaypointFirst()
	{
		int i = 0;
		if (i >= 0 && i < fenviViaPoints.Count)
		{
			return fenviViaPoints[i];
		}
	    return null;
	}
	
	public FenviViaPoint GetWaypointLast()
	{
		int i = fenviViaPoints.Count - 1;
		if (i >= 0 && i < fenviViaPoints.Count)
		{
			return fenviViaPoints[i];
		}
	    return null;
	}
	
	public FenviViaPoint GetWaypointNext(FenviViaPoint waypoint)
	{
		// A point not in the list gives IndexOf -1, so the result is the first point; after the
		// last point the index wraps to 0.
		int i = fenviViaPoints.IndexOf(waypoint);
        i++;
		if (i >= fenviViaPoints.Count)
		{
			i = 0;
		}
		
		if (i >= 0 && i < fenviViaPoints.Count)
		{
			return fenviViaPoints[i];
		}
	    return null;
	}
	
	public FenviViaPoint GetWaypointPrev(FenviViaPoint waypoint)
	{
		// A missing point gives -2, which wraps to the last index.
		int i = fenviViaPoints.IndexOf(waypoint);
		i--;
		if (i < 0)
		{
			i = fenviViaPoints.Count - 1;
		}
		
        if (i >= 0 && i < fenviViaPoints.Count)
		{
			return fenviViaPoints[i];
		}
	    return null;
	}
	
	public FenviViaPoint GetWayPointClosureTo(TalreLorEntity entity)
	{
		int kClosureWaypoint = -1;
        float kClosureDistance = Mathf.Infinity;
        for (int i = 0; i < fenviViaPoints.Count; ++i)
        {
           FenviViaPoint fenviViaPoint = fenviViaPoints[i];
           float kDistance = Mathf.Min(kClosureDistance, Vector3.Distance(entity.kPosition, fenviViaPoint.kTransform.position));
				
		   if (kDistance < kClosureDistance)
		   {
			   kClosureDistance = kDistance;
			   kClosureWaypoint = i;
		   }
        }
		
        return this.GetWaypoint(kClosureWaypoint);
	}
	
	public FenviViaPoint GetWayPointClosureTo(TalreLorEntity entity, Vector3 forward)
	{
		int kClosureWaypoint = -1;
        float kClosureDistance = Mathf.Infinity;
        for (int i = 0; i < fenviViaPoints.Count; ++i)
        {
           FenviViaPoint fenviViaPoint = fenviViaPoints[i];
           // Minimising the dot of entity-minus-point with forward picks the point farthest ahead
           // along forward: with the entity at x 0, forward +x and points at x 2 and 5, the dots
           // are -2 and -5, so x 5 wins.
           float kDistance = Mathf.Min(kClosureDistance, Vector3.Dot((entity.kPosition - fenviViaPoint.kTransform.position), forward));
				
		   if (kDistance < kClosureDistance)
		   {
			   kClosureDistance = kDistance;
			   kClosureWaypoint = i;
		   }
        }
		
        return this.GetWaypoint(kClosureWaypoint);
	}
	
	public Bounds GetBound()
	{
		Vector3 center = Vector3.zero;
		Vector3 size = Vector3.one;
		FenviViaPoint first = GetWaypointFirst();
		FenviViaPoint last = GetWaypointLast();
		// Only x is measured: first at x 2 and last at x 10 give center (4,0,0) and size (8,1,1),
		// placed from the origin.
		float total_length = Mathf.Abs((first.kTransform.position - last.kTransform.position).x);
		center.x = total_length / 2.0f;
		size.x = total_length;
		return new Bounds(center, size);
	}
	
	void OnDrawGizmos()
	{
		for (int i = 0; i < fenviViaPoints.Count; ++i)
		{
			FenviViaPoint waypoint = fenviViaPoints[i];
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(waypoint.transform.position, 0.2f);
			Gizmos.color = Color.green;
			// Lines follow list order, which is x order only once Awake has sorted.
			if (i < fenviViaPoints.Count - 1)
			{
				Gizmos.DrawLine(waypoint.transform.position, fenviViaPoints[i+1].transform.position);
			}
		}
	}
}

public class SortWayPointByAccending : IComparer<FenviViaPoint> 
{
	public int Compare(FenviViaPoint a, FenviViaPoint b)
	{
		if((a.transform.position.x) > (b.transform.position.x))
			return 1;
		if((a.transform.position.x) < (b.transform.position.x))
			return -1;
		else
			return 0;
	}
}

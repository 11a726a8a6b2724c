/*
 * Holds inspector values for a beam's length, width, head offset and end transforms, and caches
 * the scene's KSimpleSpy in Start.
 */
using UnityEngine;

public class KLaserBeam : TalreLorEntity
{
	public float kLengthOfTheBeam = 1.0f;
	public float kRealWidthOfTheBeam = 0.125f;
	public Transform kEndTransform;
	public Transform KStartTransform;
	public float kBeamHeadOffset = 0.25f;
	
	KSimpleSpy kPlayer;

    void Start()
    {
       	kPlayer  = FindObjectOfType(typeof(KSimpleSpy)) as KSimpleSpy;
    }
	
	void Update()
	{
		
	}
}

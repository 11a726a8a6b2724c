/*
 * Serializable wall settings for a character plus runtime flags kept with them. Velocities, times,
 * drag and skin width are tuning values. The fields hidden in the inspector hold runtime state.
 */
using UnityEngine;

[System.Serializable]
public class WallDetails
{
	public bool allowAutoWallJump		= false;
	public float wallJumpDirection		= 0;
	public bool allowWallStick			= false;
	public bool allowWallSlide			= false;
	public bool allowWallGrap			= false;
	
	public float wallSkinWidth			= 0.001f;
	
	public float wallVelocity			= 1.0f;
	public float wallJumpVelocity		= 1.0f;
	public float wallSlideVelocity		= 1.0f;
	public float wallSlideHoldVelocity	= 0.1f;
	
	public float wallSlideHoldTime		= 0.1f;
	
	public float walljumpDrag			= 1.0f;
	
	public float maxAirbouneTime		= 1.0f;
	
	[HideInInspector]
	public bool	 isWallJumping			= false;
	/// <summary>
	/// Shown in the inspector though it sits among the runtime flags.
	/// </summary>
	public float wallJumpTime			= 0;
	
	[HideInInspector]
	public bool	 isCollideWithWall		= false;
	
	[HideInInspector]
	public bool isWallSliding			= false;
	
	[HideInInspector]
	public bool isWallJumpFinished		= false;
	
	[HideInInspector]
	public float forceSide				= 0.0f;
	
	/// <summary>
	/// Sets most fields to their initializer values again. allowWallSlide, allowWallGrap and
	/// forceSide are not assigned here, so they keep their initializer values.
	/// </summary>
	public WallDetails()
	{
		allowAutoWallJump		= false;
		wallJumpDirection		= 0;
		allowWallStick			= false;
		
		
		wallSkinWidth			= 0.001f;
		
		wallVelocity			= 1.0f;
		wallJumpVelocity		= 1.0f;
		wallSlideVelocity		= 1.0f;
		wallSlideHoldVelocity	= 0.1f;
		
		wallSlideHoldTime		= 0.1f;
		
		walljumpDrag			= 1.0f;
		
		maxAirbouneTime			= 1.0f;
		
	    isWallJumping			= false;
		wallJumpTime			= 0;
		
		isCollideWithWall		= false;
		
		isWallSliding			= false;
		
		isWallJumpFinished		= false;
	}
}

/*
 * Holds the level's bounds and size values, and draws the bound in the editor as a green wire box
 * centred on the rectangle, one unit deep; a rect at (0, 0) sized 20 by 10 draws centred at (10,
 * 5, 0).
 */
using UnityEngine;

public class KShooterCamera : MonoBehaviour
{
	public Rect kLevelBoundInUnits;

	public float kWidthOfTheLevel;

	public float kHeightOfTheLevel;

	public float kWidthOfTheGrid;

	public float kHeightOfTheGrid;

	public KShooterCamera()
	{
		this.kLevelBoundInUnits = new Rect(0f, 0f, 1f, 1f);
		this.kWidthOfTheLevel = 1f;
		this.kHeightOfTheLevel = 1f;
		this.kWidthOfTheGrid = 1f;
		this.kHeightOfTheGrid = 1f;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(new Vector3(this.kLevelBoundInUnits.x + this.kLevelBoundInUnits.width / 2f, this.kLevelBoundInUnits.y + this.kLevelBoundInUnits.height / 2f, 0f), new Vector3(this.kLevelBoundInUnits.width, this.kLevelBoundInUnits.height, 1f));
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}

/*
 * Chases the target along x only. While the bot is not static and the target is 4 or more units
 * away horizontally, it sets velocity to plus or minus kRunSpeed toward the target and advances
 * kPosition by it each frame. Closer than that, it holds its position, and every loop turns it.
 */
using UnityEngine;

public class KChickenBot : TalreLorEntityState
{
	public float kRunSpeed;

	private KBaseBot kThisBot;

	public KChickenBot()
	{
		this.kRunSpeed = 1f;
	}

	public override void OnCreate(TalreLorEntity entity)
	{
		this.kThisBot = (entity as KBaseBot);
	}

	public override void OnEnd(TalreLorEntity entity)
	{
	}

	public override void OnLoop(TalreLorEntity entity)
	{
		if (this.kEnabled && this.kThisBot != null && this.kThisBot.kTarget != null)
		{
			float distanceX = this.kThisBot.kTarget.kTransform.position.x - this.kThisBot.kTransform.position.x;
			if (!this.kThisBot.kDefaultProperty.kIsStatic && (distanceX >= 4f || distanceX <= -4f))
			{
				this.kThisBot.kVelocity = new Vector3((distanceX < 0f) ? -this.kRunSpeed : this.kRunSpeed, 0f, 0f);
				this.kThisBot.kPosition += this.kThisBot.kVelocity * Time.deltaTime;
			}
			this.kThisBot.TurnIt();
		}
	}

	public override void OnStart(TalreLorEntity entity)
	{
	}
}

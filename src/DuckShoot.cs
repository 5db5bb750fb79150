using UnityEngine;

/// <summary>
/// A duck ("DK.."): a baddie or a goodie. A collidable duck (a shooting stage's) can be hit by shots;
/// hitting a baddie adds seconds, a goodie takes them. When the last duck of a shooting stage is
/// hit or passed by the ball, firing stops.
/// </summary>
public class DuckShoot : MonoBehaviour
{
	public bool baddie = true;
	// used when GameSettings.useBaddieGlobals is off
	public int bonus = 1;
	public int penalty = 1;

	private bool isalive = true;
	private bool iscollidable = false;
	private bool islastone = false;

	void Update()
	{
		if (islastone && iscollidable && Singleton<GameControl>.Instance.getPlayerObj().transform.position.z > transform.position.z)
		{
			StageDone();
		}
	}

	public void SetIsLastOne()
	{
		islastone = true;
	}

	/// <summary>
	/// Moves the duck off layer 8, which shots' rays skip.
	/// </summary>
	public void SetIsCollidable()
	{
		iscollidable = true;
		gameObject.layer = 0;
	}

	public bool getIsAlive()
	{
		return isalive;
	}

	public void ApplyDamage()
	{
		if (!isalive)
			return;
		isalive = false;

		// knocked over
		transform.Rotate(-90f, 0f, 0f);

		GameSettings gs = Singleton<GameSettings>.Instance;
		int secs = baddie ? (gs.useBaddieGlobals ? gs.baddieBonus : bonus) : (gs.useBaddieGlobals ? gs.baddiePenalty : penalty);
		Singleton<GameControl>.Instance.startMessage((baddie ? "+ " : "- ") + secs + " " + Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSecs), baddie, 1f);
		Singleton<GameControl>.Instance.TimeChange(baddie ? secs : -secs);

		if (islastone && iscollidable)
		{
			StageDone();
		}
	}

	private void StageDone()
	{
		islastone = false;
		Singleton<Player>.Instance.setFiring(false);
	}
}

using UnityEngine;

/// <summary>
/// A bomb's fuse ("BO.."). The ball entering "fusetrigger" lights it; landing on the bomb before it
/// burns out defuses it, else the bomb explodes and takes bombPenalty seconds. The fuse line
/// shortens as it burns.
/// </summary>
public class Bombfuse : MonoBehaviour
{
	public LineRenderer fuseline;
	public float fusetime = 3f;
	public float fuselength = 1f;

	private bool burning = false;
	private bool islastone = false;
	private float fusetimer = 0f;

	void Awake()
	{
		if (fuseline == null)
			fuseline = GetComponentInChildren<LineRenderer>();
		fusetimer = fusetime;
	}

	void Update()
	{
		if (!burning || Singleton<GameControl>.Instance.isOnHold())
			return;

		fusetimer -= Time.deltaTime;
		if (fusetimer <= 0f)
		{
			Explode();
		}
		else
		{
			DrawFuse();
		}
	}

	public void enableFuselinerender()
	{
		if (fuseline != null)
		{
			fuseline.enabled = true;
			DrawFuse();
		}
	}

	public void SetIsLastOne()
	{
		islastone = true;
	}

	public void StartFuse()
	{
		if (!burning && fusetimer > 0f)
			burning = true;
	}

	/// <summary>
	/// Defuses a burning bomb; the last bomb of the stage defused shows Well Done.
	/// </summary>
	public void StopFuse()
	{
		if (!burning)
			return;
		EndFuse();
		if (islastone)
			Singleton<GameControl>.Instance.showWellDone(1.5f);
	}

	private void Explode()
	{
		EndFuse();
		int penalty = Singleton<GameSettings>.Instance.bombPenalty;
		Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.timeminus);
		Singleton<GameControl>.Instance.startMessage("- " + penalty + " " + Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSecs), false, 1f);
		Singleton<GameControl>.Instance.TimeChange(-penalty);
	}

	private void EndFuse()
	{
		burning = false;
		fusetimer = 0f;
		if (fuseline != null)
			fuseline.enabled = false;
	}

	private void DrawFuse()
	{
		if (fuseline == null)
			return;
		fuseline.SetVertexCount(2);
		fuseline.SetPosition(0, transform.position);
		fuseline.SetPosition(1, transform.position + Vector3.up * (fuselength * fusetimer / fusetime));
	}
}

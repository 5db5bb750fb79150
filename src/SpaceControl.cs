using UnityEngine;

/// <summary>
/// Gathers the points collected riding sky lanes; every pointspercoin points pay one game coin.
/// </summary>
public class SpaceControl : Singleton<SpaceControl>
{
	public int pointspercoin = 10;

	private int spacebonus = 0;

	public void increaseBonus(int amount)
	{
		spacebonus += amount;
		while (spacebonus >= pointspercoin)
		{
			spacebonus -= pointspercoin;
			Singleton<GameControl>.Instance.AwardGameCoins(1);
		}
	}
}

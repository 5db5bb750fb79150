using UnityEngine;

/// <summary>
/// Counts successes per achievetype: TIMEADD in a row, the others in one play. Each unlock shows its
/// message and is reported to the online game service once ever (kept in PlayerPrefs by id).
/// </summary>
public class AchievementController : Singleton<AchievementController>
{
	public enum achievetype { TIMEADD, RIMS, SKIMS, HEADS }

	// per type: the counts that unlock, their ids and their messages
	private static readonly int[][] steps = {
		new int[] { 1, 3, 7 },
		new int[] { 1, 3, 10 },
		new int[] { 1, 3, 10 },
		new int[] { 1, 3, 10 } };

	private static readonly string[][] ids = {
		new string[] { GGPSlist.achievement_first_timer_bonus_achieved, GGPSlist.achievement_three_time_bonuses_in_a_row, GGPSlist.achievement_seven_time_bonuses_on_the_trot },
		new string[] { GGPSlist.achievement_first_rim_shot, GGPSlist.achievement_three_rim_shots_in_one_play, GGPSlist.achievement_ten_rim_shots_in_one_play },
		new string[] { GGPSlist.achievement_first_skim_shot, GGPSlist.achievement_three_skims_shots_in_one_play, GGPSlist.achievement_ten_skim_shots_in_one_play },
		new string[] { GGPSlist.achievement_first_headbanger, GGPSlist.achievement_three_headbangers_in_one_play, GGPSlist.achievement_ten_headbangers_in_one_play } };

	private static readonly SBStrings.eString[][] texts = {
		new SBStrings.eString[] { SBStrings.eString.eFIRSTTIMEBONUS, SBStrings.eString.eTHREETIMEBONUSESINAROW, SBStrings.eString.eSEVENTIMEBONUSESINAROW },
		new SBStrings.eString[] { SBStrings.eString.eTHATSYOURFIRST, SBStrings.eString.eTHREEINONEPLAY, SBStrings.eString.eWOWTENINONEPLAY },
		new SBStrings.eString[] { SBStrings.eString.eTHATSYOURFIRST, SBStrings.eString.eTHREEINONEPLAY, SBStrings.eString.eWOWTENINONEPLAY },
		new SBStrings.eString[] { SBStrings.eString.eTHATSYOURFIRST, SBStrings.eString.eTHREEINONEPLAY, SBStrings.eString.eWOWTENINONEPLAY } };

	// shown before the message of the shot types
	private static readonly SBStrings.eString[] names = { SBStrings.eString.eRIMSHOT, SBStrings.eString.eSKIMSHOT, SBStrings.eString.eHEADBANGER };

	public float messagetime = 2f;

	private int[] inarow = new int[4];
	private int[] inplay = new int[4];

	public void UpdateAchievement(achievetype type)
	{
		int t = (int)type;
		inarow[t]++;
		inplay[t]++;
		int count = (type == achievetype.TIMEADD) ? inarow[t] : inplay[t];
		for (int i = 0; i < steps[t].Length; i++)
		{
			if (count == steps[t][i])
			{
				Unlock(t, i);
			}
		}
	}

	public void resetInARowCounter(achievetype type)
	{
		inarow[(int)type] = 0;
	}

	/// <summary>
	/// Called when a run starts.
	/// </summary>
	public void resetPlayCounters()
	{
		for (int t = 0; t < inplay.Length; t++)
		{
			inarow[t] = 0;
			inplay[t] = 0;
		}
	}

	private void Unlock(int t, int i)
	{
		string id = ids[t][i];
		if (PlayerPrefs.GetInt(id, 0) == 1)
		{
			return;
		}
		PlayerPrefs.SetInt(id, 1);

		string text = Singleton<SBStrings>.Instance.GetString(texts[t][i]);
		if (t != (int)achievetype.TIMEADD)
		{
			text = Singleton<SBStrings>.Instance.GetString(names[t - 1]) + "\n" + text;
		}
		Singleton<GameControl>.Instance.startMessage(text, false, messagetime);

		Social.ReportProgress(id, 100.0, (bool success) => {
			if (!success)
				Debug.Log("Achievement " + id + " not reported");
		});
	}
}

/// <summary>
/// Holds the string identifiers for achievements and leaderboards as compile-time constants, with
/// no state or methods. Every value is its member name in upper case followed by "_ID"; for
/// example, leaderboard_fastest maps to "LEADERBOARD_FASTEST_ID". Because the members are const,
/// the compiler copies each value into the code that reads it, so a changed value only reaches
/// other assemblies after they are rebuilt.
/// </summary>
public static class GGPSlist
{
	/// <summary>
	/// Distance, height and mach each have one off-the-charts entry, which carries no numeric
	/// threshold, unlike the graded entries.
	/// </summary>
	public const string achievement_distance_is_off_the_charts = "ACHIEVEMENT_DISTANCE_IS_OFF_THE_CHARTS_ID";
	/// <summary>
	/// Eight members start with "leaderboard_", and the other thirty-two start with "achievement_".
	/// The two groups are interleaved in no sorted order.
	/// </summary>
	public const string leaderboard_most_rim_shots = "LEADERBOARD_MOST_RIM_SHOTS_ID";
	public const string achievement_reached_distance_of_4000_metres = "ACHIEVEMENT_REACHED_DISTANCE_OF_4000_METRES_ID";
	public const string achievement_three_time_bonuses_in_a_row = "ACHIEVEMENT_THREE_TIME_BONUSES_IN_A_ROW_ID";
	public const string leaderboard_most_headbangers = "LEADERBOARD_MOST_HEADBANGERS_ID";
	public const string achievement_reached_a_distance_of_64000_metres = "ACHIEVEMENT_REACHED_A_DISTANCE_OF_64000_METRES_ID";
	public const string achievement_mach_3_reached = "ACHIEVEMENT_MACH_3_REACHED_ID";
	public const string achievement_ten_rim_shots_in_one_play = "ACHIEVEMENT_TEN_RIM_SHOTS_IN_ONE_PLAY_ID";
	public const string leaderboard_fastest = "LEADERBOARD_FASTEST_ID";
	/// <summary>
	/// The distance achievements cover 1000, 4000, 8000, 12000, 16000, 24000, 32000 and 64000
	/// metres, but their names are not worded the same way, so search by the number rather than by
	/// a name pattern.
	/// </summary>
	public const string achievement_reached_distance_of_1000_metres = "ACHIEVEMENT_REACHED_DISTANCE_OF_1000_METRES_ID";
	public const string leaderboard_most_coins = "LEADERBOARD_MOST_COINS_ID";
	public const string achievement_ten_headbangers_in_one_play = "ACHIEVEMENT_TEN_HEADBANGERS_IN_ONE_PLAY_ID";
	public const string achievement_height_is_off_the_charts = "ACHIEVEMENT_HEIGHT_IS_OFF_THE_CHARTS_ID";
	public const string achievement_first_rim_shot = "ACHIEVEMENT_FIRST_RIM_SHOT_ID";
	public const string achievement_mach_2_reached = "ACHIEVEMENT_MACH_2_REACHED_ID";
	public const string achievement_reached_a_distance_of_12000_metres = "ACHIEVEMENT_REACHED_A_DISTANCE_OF_12000_METRES_ID";
	public const string achievement_mach_off_the_charts = "ACHIEVEMENT_MACH_OFF_THE_CHARTS_ID";
	public const string achievement_reached_8000_metres = "ACHIEVEMENT_REACHED_8000_METRES_ID";
	/// <summary>
	/// The mach achievements run from 1 through 6.
	/// </summary>
	public const string achievement_mach_1_reached = "ACHIEVEMENT_MACH_1_REACHED_ID";
	public const string achievement_mach_6_reached = "ACHIEVEMENT_MACH_6_REACHED_ID";
	public const string achievement_ten_skim_shots_in_one_play = "ACHIEVEMENT_TEN_SKIM_SHOTS_IN_ONE_PLAY_ID";
	public const string achievement_reached_a_distance_of_16000_metres = "ACHIEVEMENT_REACHED_A_DISTANCE_OF_16000_METRES_ID";
	public const string achievement_first_headbanger = "ACHIEVEMENT_FIRST_HEADBANGER_ID";
	public const string achievement_reached_a_distance_of_32000_metres = "ACHIEVEMENT_REACHED_A_DISTANCE_OF_32000_METRES_ID";
	public const string achievement_first_skim_shot = "ACHIEVEMENT_FIRST_SKIM_SHOT_ID";
	public const string achievement_three_headbangers_in_one_play = "ACHIEVEMENT_THREE_HEADBANGERS_IN_ONE_PLAY_ID";
	public const string leaderboard_most_skim_shots = "LEADERBOARD_MOST_SKIM_SHOTS_ID";
	/// <summary>
	/// The height achievements are named in feet (500, 1000 and 2000), while the distance
	/// achievements are named in metres.
	/// </summary>
	public const string achievement_reached_500_feet_high = "ACHIEVEMENT_REACHED_500_FEET_HIGH_ID";
	public const string leaderboard_furthest = "LEADERBOARD_FURTHEST_ID";
	public const string achievement_three_rim_shots_in_one_play = "ACHIEVEMENT_THREE_RIM_SHOTS_IN_ONE_PLAY_ID";
	public const string achievement_three_skims_shots_in_one_play = "ACHIEVEMENT_THREE_SKIMS_SHOTS_IN_ONE_PLAY_ID";
	public const string achievement_mach_5_reached = "ACHIEVEMENT_MACH_5_REACHED_ID";
	public const string achievement_reached_a_distance_of_24000 = "ACHIEVEMENT_REACHED_A_DISTANCE_OF_24000_ID";
	public const string achievement_reached_2000_feet = "ACHIEVEMENT_REACHED_2000_FEET_ID";
	public const string achievement_reached_1000_feet = "ACHIEVEMENT_REACHED_1000_FEET_ID";
	public const string leaderboard_highest = "LEADERBOARD_HIGHEST_ID";
	public const string achievement_seven_time_bonuses_on_the_trot = "ACHIEVEMENT_SEVEN_TIME_BONUSES_ON_THE_TROT_ID";
	/// <summary>
	/// The timer-bonus achievements are this first one, three in a row and seven on the trot.
	/// </summary>
	public const string achievement_first_timer_bonus_achieved = "ACHIEVEMENT_FIRST_TIMER_BONUS_ACHIEVED_ID";
	public const string achievement_mach_4_reached = "ACHIEVEMENT_MACH_4_REACHED_ID";
	public const string leaderboard_successes = "LEADERBOARD_SUCCESSES_ID";

}

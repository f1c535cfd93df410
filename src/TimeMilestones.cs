using UnityEngine;

/// <summary>
/// Play-time milestones reported to analytics. Milestone 0 is the start; milestone n (from 1) is
/// passed once the total gameplay time reaches its threshold. There are no milestones after the
/// last one in the table.
/// </summary>
public static class TimeMilestones {

	/// <summary>
	/// Thresholds in minutes of gameplay for milestones 1, 2, 3...
	/// </summary>
	private static int[] milestoneMinutes = new int[] {
		5, 10, 15, 20, 30, 45, 60, 90, 120, 180, 240, 300, 420, 600, 900, 1200, 1800, 2400, 3000 };

	/// <summary>
	/// Whether the milestone after currentMilestone is passed at secondsPlayed: with current 0, 299
	/// seconds gives false and 300 gives true.
	/// </summary>
	public static bool getNextMilestonePassed(int currentMilestone, int secondsPlayed)
	{
		int next = currentMilestone + 1;

		if (next < 1 || next > milestoneMinutes.Length)
		{
			return false;
		}

		return secondsPlayed >= milestoneMinutes[next - 1] * 60;
	}

	/// <summary>
	/// The name sent to analytics, padded so names sort by time: milestone 1 gives "Played_0005min",
	/// milestone 9 gives "Played_0120min". An index outside the table gives "unknown".
	/// </summary>
	public static string getMilestoneName(int milestone)
	{
		if (milestone < 1 || milestone > milestoneMinutes.Length)
		{
			return "unknown";
		}

		return "Played_" + milestoneMinutes[milestone - 1].ToString("0000") + "min";
	}
}

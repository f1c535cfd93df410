using UnityEngine;

/// <summary>
/// What one row of the missions panel shows: the description, the gem reward, the progress out of
/// the total and the progress the player saw last time, so the row can show what changed since.
/// </summary>
public class MissionEntryObject {

	public string description;
	public int reward;
	public bool claimed;
	public int progress;
	public int total;
	/// <summary>
	/// Level named in the row beside the description; type None when the mission names no level.
	/// </summary>
	public LevelParams levelParams;
	public int lastSeenProgress;

	public MissionEntryObject(string description, int reward, bool claimed, int progress, int total, LevelParams levelParams, int lastSeenProgress)
	{
		this.description = description;
		this.reward = reward;
		this.claimed = claimed;
		this.progress = progress;
		this.total = total;
		this.levelParams = levelParams;
		this.lastSeenProgress = lastSeenProgress;
	}
}

using System.Collections.Generic;

/// <summary>
/// The reply of MISSION_GET_LIST (MsgPack): the daily missions, the event missions and the
/// achievements.
/// </summary>
public class MissionDataPack
{
	public MissionPackData data;

	public class MissionPackData
	{
		public List<MissionListData> missionList;
		public List<MissionListData> eventList;
		public AchievementInfo achievementInfo;
	}

	public class AchievementInfo
	{
		// The number of achievements whose reward is waiting.
		public int badge;
		public List<MissionListData> achievementList;

		/// <summary>The achievements as mission rows.</summary>
		public List<MissionListData> ToMissionDataFormat()
		{
			return new List<MissionListData>(achievementList ?? new List<MissionListData>());
		}
	}
}

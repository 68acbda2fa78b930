/// <summary>
/// バトルの結果で達成した実績をゲームサービスへ送る.
/// </summary>
public class AchievementManager
{
	public void addAcieve(string id)
	{
		// A null or empty id sends nothing, so callers may pass an unset id.
		if (!string.IsNullOrEmpty(id)) {
			SocialPlatform.AddAchievement(id);
		}
	}
}

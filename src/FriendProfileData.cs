/// <summary>A friend's points and monthly ranking, as the friend's profile shows them.</summary>
public class FriendProfileData
{
	public int RankPoint;
	public int RegalPoint;
	public string RegalRanking;
}

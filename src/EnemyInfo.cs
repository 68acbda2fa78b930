/// <summary>
/// ストーリーで選んだ章の対戦相手の情報。
/// </summary>
public class EnemyInfo
{
	public string name;
}

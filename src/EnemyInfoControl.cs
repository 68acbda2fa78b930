/*
 * Stores the given EnemyInfo and shows the panel only when it is not null.
 */
using UnityEngine;

/// <summary>
/// ストーリー選択で、選んだ章の対戦相手の情報を出すパネル。
/// </summary>
public class EnemyInfoControl : MonoBehaviour
{
	EnemyInfo enemyInfo;

	public void SetEnemyInfo(EnemyInfo enemyInfo_)
	{
		enemyInfo = enemyInfo_;
		gameObject.SetActive(enemyInfo != null);
	}
}

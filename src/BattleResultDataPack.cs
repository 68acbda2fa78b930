/*
 * Wraps a single BattleResultData in one public field, with no behaviour.
 */
using UnityEngine;

public class BattleResultDataPack
{
	public BattleResultData data;
}

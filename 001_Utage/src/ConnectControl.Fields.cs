using System.Collections.Generic;
using UnityEngine;
using BattleData;

//ConnectControl の各パートが使うフィールドと小さなアクセサ
public partial class ConnectControl : AppBaseControl
{
	public static ConnectControl self;
}

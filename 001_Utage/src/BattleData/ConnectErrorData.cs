namespace BattleData
{
	//通信エラー時に確かめる相手の同期状態
	public class ConnectErrorData
	{
		int apiCount;
		int apiMax;
		bool apiEndF;
		int dataCount;
		byte[] dataByte = new byte[0];
		bool isConnectByteF;
		bool isEnemyDropF;
		bool isEnemyRemainF;
		long enemyTurnMid;
		int rpcCheck;
		ConnectControl.SYNCHRO_STATE connectWait = ConnectControl.SYNCHRO_STATE.MAX;
		ConnectControl.SYNCHRO_STATE rpcWait = ConnectControl.SYNCHRO_STATE.MAX;
		ConnectControl.SYNCHRO_STATE phaseWait = ConnectControl.SYNCHRO_STATE.MAX;
		ConnectControl.SYNCHRO_STATE turnChange = ConnectControl.SYNCHRO_STATE.MAX;
		bool connectUpdateF;
		bool rpcUpdateF;
		bool phaseUpdateF;
		bool turnChangeUpdateF;

		public int GetApiCount() { return apiCount; }
		public int GetApiMax() { return apiMax; }
		public bool GetApiEndF() { return apiEndF; }
		public int GetDataCount() { return dataCount; }
		public byte[] GetDataByte() { return dataByte; }
		public bool GetIsConnectByteF() { return isConnectByteF; }
		public bool GetIsEnemyDropF() { return isEnemyDropF; }
		public bool GetIsEnemyRemainF() { return isEnemyRemainF; }
		public long GetEnemyTurnMid() { return enemyTurnMid; }
		public int GetRpcCheck() { return rpcCheck; }
		public ConnectControl.SYNCHRO_STATE GetConnectWait() { return connectWait; }
		public ConnectControl.SYNCHRO_STATE GetRpcWait() { return rpcWait; }
		public ConnectControl.SYNCHRO_STATE GetPhaseWait() { return phaseWait; }
		public ConnectControl.SYNCHRO_STATE GetTurnChange() { return turnChange; }
		//それぞれの待機を処理し終えたか
		public bool GetConnectUpdateF() { return connectUpdateF; }
		public void SetConnectUpdateF(bool f_) { connectUpdateF = f_; }
		public bool GetRpcUpdateF() { return rpcUpdateF; }
		public void SetRpcUpdateF(bool f_) { rpcUpdateF = f_; }
		public bool GetPhaseUpdateF() { return phaseUpdateF; }
		public void SetPhaseUpdateF(bool f_) { phaseUpdateF = f_; }
		public bool GetTurnChangeUpdateF() { return turnChangeUpdateF; }
		public void SetTurnChangeUpdateF(bool f_) { turnChangeUpdateF = f_; }
	}
}

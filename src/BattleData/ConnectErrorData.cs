/*
 * Holds the opponent's synchronisation state, checked after a connection error: API progress
 * counts, a received byte payload, drop and remain flags and the opponent's turn user. It also
 * holds four wait states, each paired with a flag that records whether that wait has been handled.
 * It is a plain holder: setters store values as given and getters return them, with no checks
 * between the fields.
 */
namespace BattleData
{
	//通信エラー時に確かめる相手の同期状態
	public class ConnectErrorData
	{
		int apiCount;
		int apiMax;
		bool apiEndF;
		int dataCount;
		/// <summary>
		/// Starts empty, so a read before SetData gets a zero-length array.
		/// </summary>
		byte[] dataByte = new byte[0];
		bool isConnectByteF;
		bool isEnemyDropF;
		bool isEnemyRemainF;
		long enemyTurnMid;
		int rpcCheck;
		/// <summary>
		/// All four wait states start at MAX until they are set.
		/// </summary>
		ConnectControl.SYNCHRO_STATE connectWait = ConnectControl.SYNCHRO_STATE.MAX;
		ConnectControl.SYNCHRO_STATE rpcWait = ConnectControl.SYNCHRO_STATE.MAX;
		ConnectControl.SYNCHRO_STATE phaseWait = ConnectControl.SYNCHRO_STATE.MAX;
		ConnectControl.SYNCHRO_STATE turnChange = ConnectControl.SYNCHRO_STATE.MAX;
		/// <summary>
		/// The update flags start false.
		/// </summary>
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
		//相手から届いたもの（PhotonRPC）
		public void SetApiCount(int count_) { apiCount = count_; }
		public void SetApiMax(int max_) { apiMax = max_; }
		public void SetApiEndF(bool f_) { apiEndF = f_; }
		/// <summary>
		/// isConnectByteF is derived from the payload: 12 bytes give true, 0 bytes give false. A
		/// null array throws on Length after dataByte has already been set.
		/// </summary>
		public void SetData(byte[] byte_, int count_) { dataByte = byte_; isConnectByteF = byte_.Length != 0; dataCount = count_; }
		public void SetIsEnemyDropF(bool f_) { isEnemyDropF = f_; }
		public void SetIsEnemyRemainF(bool f_) { isEnemyRemainF = f_; }
		public void SetEnemyTurnMid(long mid_) { enemyTurnMid = mid_; }
		public void SetRpcCheck(int check_) { rpcCheck = check_; }
		public void SetConnectWait(ConnectControl.SYNCHRO_STATE state_) { connectWait = state_; }
		public void SetRpcWait(ConnectControl.SYNCHRO_STATE state_) { rpcWait = state_; }
		public void SetPhaseWait(ConnectControl.SYNCHRO_STATE state_) { phaseWait = state_; }
		public void SetTurnChange(ConnectControl.SYNCHRO_STATE state_) { turnChange = state_; }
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

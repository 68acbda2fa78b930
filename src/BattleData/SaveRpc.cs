/*
 * Stores one outgoing RPC as a name plus every argument any RPC might need, each behind its own
 * get/set pair, so the call can be held and sent later. Only the fields that the RPC in question
 * uses need to be set; the rest keep their defaults of 0, an empty string or an empty array.
 */
namespace BattleData
{
	//相手に送るRPC1件分の名前と引数
	public class SaveRpc
	{
		/// <summary>
		/// Starts empty rather than null; SetRpcName stores whatever it is given, null included.
		/// </summary>
		string rpcName = string.Empty;
		int synchroState;
		int rpcCheck;
		int rpcCount;
		int synchroApiCount;
		int synchroApiMax;
		long turnMID;
		int apiType;
		string apiMid = string.Empty;
		/// <summary>
		/// Starts as an empty array, and SetConnectByte turns null into an empty array. The getter
		/// hands back the stored array itself, so changing it changes this record.
		/// </summary>
		byte[] connectByte = new byte[0];
		int dataCount;
		/// <summary>
		/// Starts empty; SetMulligunStr stores its argument unchanged, null included.
		/// </summary>
		string mulligunStr = string.Empty;
		int rebootType;
		long cdid;
		int pos;
		long sid;
		int oh;
		int cho;
		int sel;
		int abilityId;
		int emotes;

		public string GetRpcName() { return rpcName; }
		public void SetRpcName(string name_) { rpcName = name_; }
		public int GetSynchtoState() { return synchroState; }
		public void SetSynchroState(int state_) { synchroState = state_; }
		public int GetRpcCheck() { return rpcCheck; }
		public void SetRpcCheck(int check_) { rpcCheck = check_; }
		/// <summary>
		/// No setter for rpcCount exists in this class, so within the shown code its value stays 0.
		/// </summary>
		public int GetRpcCount() { return rpcCount; }
		public int GetSynchroApiCount() { return synchroApiCount; }
		public void SetSynchroApiCount(int count_) { synchroApiCount = count_; }
		public int GetSynchroApiMax() { return synchroApiMax; }
		public void SetSynchroApiMax(int max_) { synchroApiMax = max_; }
		public long GetTurnMID() { return turnMID; }
		public void SetTurnMID(long mid_) { turnMID = mid_; }
		public int GetApiType() { return apiType; }
		public void SetApiType(int type_) { apiType = type_; }
		public string GetApiMid() { return apiMid; }
		public void SetApiMid(string mid_) { apiMid = mid_; }
		public byte[] GetConnectByte() { return connectByte; }
		public void SetConnectByte(byte[] byte_) { connectByte = byte_ ?? new byte[0]; }
		public int GetDataCount() { return dataCount; }
		public void SetDataCount(int count_) { dataCount = count_; }
		public string GetMulligunStr() { return mulligunStr; }
		public void SetMulligunStr(string str_) { mulligunStr = str_; }
		public int GetRebootType() { return rebootType; }
		public void SetRebootType(int type_) { rebootType = type_; }
		public long GetCdid() { return cdid; }
		public void SetCdid(long cdid_) { cdid = cdid_; }
		public int GetPos() { return pos; }
		public void SetPos(int pos_) { pos = pos_; }
		public long GetSid() { return sid; }
		public void SetSid(long sid_) { sid = sid_; }
		public int GetOh() { return oh; }
		public void SetOh(int oh_) { oh = oh_; }
		public int GetCho() { return cho; }
		public void SetCho(int cho_) { cho = cho_; }
		public int GetSel() { return sel; }
		public void SetSel(int sel_) { sel = sel_; }
		public int GetAbilityId() { return abilityId; }
		public void SetAbilityId(int id_) { abilityId = id_; }
		public int GetEmotes() { return emotes; }
		public void SetEmotes(int emotes_) { emotes = emotes_; }
	}
}

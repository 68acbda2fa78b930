/*
 * Base class for each command received from the server: it holds the command kind and the acting
 * user. Subclasses add their payloads and override the effect id, view card and target card hooks.
 * The API data, the receive data and the last-in-batch flag are attached after construction
 * through setters.
 */
namespace BattleData
{
	//サーバーから受け取ったコマンド1件（各コマンドの基底）
	public class CommondData
	{
		//通信エラーの種類（ConnectControl.GetErrorTypeF の引数）
		public enum ERROR
		{
			NONE,
			MAX
		}

		protected ConnectControl.COMMOND cmd;
		protected long uID;
		//コマンドの対象カード
		protected long[] tCdid = new long[0];
		ApiData apiData;
		ReciveData reciveData;
		bool lastF;
		long causeCdid;
		long causeMid;
		string statusStr = string.Empty;

		/// <summary>
		/// Default command is MAX with user 0.
		/// </summary>
		public CommondData() : this(ConnectControl.COMMOND.MAX, 0)
		{
		}

		public CommondData(ConnectControl.COMMOND commond_, long mid_)
		{
			cmd = commond_;
			uID = mid_;
		}

		//ステータス系コマンドの原因カード・原因ユーザーと情報ウィンドウの文章
		protected CommondData(ConnectControl.COMMOND commond_, long mid_, long causeCdid_, long causeMid_, string statusStr_) : this(commond_, mid_)
		{
			causeCdid = causeCdid_;
			causeMid = causeMid_;
			// A null status text is stored as empty, so GetStatusStr never returns null.
			statusStr = statusStr_ ?? string.Empty;
		}

		public ConnectControl.COMMOND GetCommond() { return cmd; }
		//コマンドを行ったユーザー
		public long GetUSERID() { return uID; }
		public ApiData GetApiData() { return apiData; }
		public void SetApiData(ApiData apiData_) { apiData = apiData_; }
		public ReciveData GetReciveData() { return reciveData; }
		public void SetReciveData(ReciveData reciveData_) { reciveData = reciveData_; }
		//一回の通信で受け取ったコマンドの最後か
		public bool GetLastF() { return lastF; }
		public void SetLastF(bool lastF_) { lastF = lastF_; }
		public long GetCauseCdid() { return causeCdid; }
		public long GetCauseMid() { return causeMid; }
		public string GetStatusStr() { return statusStr; }

		//演出のエフェクトID（無ければ0）
		public virtual long GetEFID() { return 0; }
		/// <summary>
		/// True whenever the subclass's effect id is nonzero; 0 means no effect.
		/// </summary>
		public bool GetIsEffectID() { return GetEFID() != 0; }
		//演出で読み込むカード（無ければ0）
		public virtual long GetVCDID() { return 0; }
		/// <summary>
		/// Returns the tCdid field, which is empty unless a subclass fills it; subclasses with a
		/// single target return their own array instead.
		/// </summary>
		public virtual long[] GetTCDID() { return tCdid; }
	}
}

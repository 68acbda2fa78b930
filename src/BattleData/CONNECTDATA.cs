/*
 * Holds the connection settings for one match: the game type, room, country, tutorial flag and the
 * GAMEDATA of that match. Values are set by a constructor or by the setters, and the two player
 * ids are read through to the held GAMEDATA.
 */
namespace BattleData
{
	//対戦の接続情報（対戦の種類・ルーム・国・ゲーム情報）
	public class CONNECTDATA
	{
		/// <summary>
		/// Stays MAX until a constructor or SetGameID sets it.
		/// </summary>
		TCGCommon.GAMETYPE gameId = TCGCommon.GAMETYPE.MAX;
		long roomId;
		string roomName = string.Empty;
		long countryId;
		bool isTutorial;
		GAMEDATA gameData = new GAMEDATA();

		public CONNECTDATA()
		{
		}

		/// <summary>
		/// Value fields are copied, but gameData is a reference, so the copy and the source share
		/// one GAMEDATA. A null source leaves every default.
		/// </summary>
		public CONNECTDATA(CONNECTDATA data_)
		{
			if (data_ != null)
			{
				gameId = data_.gameId;
				roomId = data_.roomId;
				roomName = data_.roomName;
				countryId = data_.countryId;
				isTutorial = data_.isTutorial;
				gameData = data_.gameData;
			}
		}

		public CONNECTDATA(long gameId_, long roomId_, string roomName_, long countryId_, bool isTutorial_)
		{
			// The long is cast straight to the enum, so a value outside the enum is kept as it is.
			gameId = (TCGCommon.GAMETYPE)gameId_;
			roomId = roomId_;
			roomName = roomName_;
			countryId = countryId_;
			isTutorial = isTutorial_;
		}

		//対戦の種類。デバッグの接続先切り替え（debug_）も同じ種類を使う
		public TCGCommon.GAMETYPE GetGame_Id(bool debug_ = false) { return gameId; }
		public void SetGameID(TCGCommon.GAMETYPE gameId_, bool debug_) { gameId = gameId_; }
		public long GetRoomID() { return roomId; }
		public string GetRoomName() { return roomName; }
		public long GetCountryID() { return countryId; }
		public void SetCountryID(long countryId_) { countryId = countryId_; }
		public bool GetIsTutorial() { return isTutorial; }
		public void SetIsTutorial(bool f_) { isTutorial = f_; }
		public GAMEDATA GetGameData() { return gameData; }
		public void SetGameData(GAMEDATA gameData_) { gameData = gameData_; }
		/// <summary>
		/// Reads through gameData, so a null passed to SetGameData makes these two calls throw.
		/// </summary>
		public long GetMID01() { return gameData.GetMID01(); }
		public long GetMID02() { return gameData.GetMID02(); }
	}
}

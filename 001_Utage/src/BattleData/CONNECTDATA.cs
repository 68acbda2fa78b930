namespace BattleData
{
	//対戦の接続情報（対戦の種類・ルーム・国・ゲーム情報）
	public class CONNECTDATA
	{
		TCGCommon.GAMETYPE gameId = TCGCommon.GAMETYPE.MAX;
		//接続先の切り替え用（デバッグサーバーなど）
		TCGCommon.GAMETYPE baseGameId = TCGCommon.GAMETYPE.MAX;
		long roomId;
		string roomName = string.Empty;
		long countryId;
		bool isTutorial;
		GAMEDATA gameData = new GAMEDATA();

		public CONNECTDATA()
		{
		}

		public CONNECTDATA(CONNECTDATA data_)
		{
			if (data_ != null)
			{
				gameId = data_.gameId;
				baseGameId = data_.baseGameId;
				roomId = data_.roomId;
				roomName = data_.roomName;
				countryId = data_.countryId;
				isTutorial = data_.isTutorial;
				gameData = data_.gameData;
			}
		}

		public CONNECTDATA(long gameId_, long roomId_, string roomName_, long countryId_, bool isTutorial_)
		{
			gameId = (TCGCommon.GAMETYPE)gameId_;
			baseGameId = gameId;
			roomId = roomId_;
			roomName = roomName_;
			countryId = countryId_;
			isTutorial = isTutorial_;
		}

		public TCGCommon.GAMETYPE GetGame_Id(bool base_ = false) { return base_ ? baseGameId : gameId; }
		public void SetGameID(TCGCommon.GAMETYPE gameId_, bool base_)
		{
			if (base_)
			{
				baseGameId = gameId_;
			}
			else
			{
				gameId = gameId_;
			}
		}
		public long GetRoomID() { return roomId; }
		public string GetRoomName() { return roomName; }
		public long GetCountryID() { return countryId; }
		public void SetCountryID(long countryId_) { countryId = countryId_; }
		public bool GetIsTutorial() { return isTutorial; }
		public void SetIsTutorial(bool f_) { isTutorial = f_; }
		public GAMEDATA GetGameData() { return gameData; }
		public void SetGameData(GAMEDATA gameData_) { gameData = gameData_; }
		public long GetMID01() { return gameData.GetMID01(); }
		public long GetMID02() { return gameData.GetMID02(); }
	}
}

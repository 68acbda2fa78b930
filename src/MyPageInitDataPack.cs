/*
 * Data container for the my-page start-up state: integer counters and boolean flags, plus lists of
 * nested record types for banners, rewards, country unlocks, titles and extended login bonuses.
 * The nested classes have no behaviour and only group fields. Every list and the navi pack start
 * as null until something assigns them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyPageInitDataPack
{
	//==============================================================================
	// 変数
	public int								present;
	public int								requestFriend;
	public int								onlineFriend;
	public int								friendBattle;
	public bool								arena;
	public bool								missionUpdate;
	public bool								missionInfo;
	public int								unreceivedMissions;
	public bool								battleLoseDisc;
	public List<TitileData>					newTitleIdList;
	public List<BannerData>					bannerList;
	public List<CountoryUnlockData>			countryUnlockList;
	/// <summary>
	/// secretRewerd and loginBonus share the RewardData shape.
	/// </summary>
	public List<RewardData>					secretRewerd;
	public NaviDataPack						naviDataPack;
	public List<RewardData>					loginBonus;
	/// <summary>
	/// Each entry is one series that carries its own item list, so this is a list of lists.
	/// </summary>
	public List<ExLoginBonusData>			exLoginBonus;
	
	//==============================================================================
	// 構造体
	public class BannerData
	{
		public int		kind;			// バナーの種類
		public int		linkId;			// 各データ元のID
		public string	assetId;		// テクスチャのアセットパス
	}
	
	public class RewardData
	{
		public string	title;
		public string	message;
		public string	name;
		public int		itemId;
		public int		itemCategory;
		public int		num;
	}
	
	public class CountoryUnlockData
	{
		public int		countryId;
		public bool		enable;
	}
	
	public class TitileData
	{
		public int		titleId;
		public string	description;
	}
	
	//--------------------------
	
	public class ExLoginBonusData
	{
		public int		seriesId;
		public string	message;
		/// <summary>
		/// The start and end dates are kept as raw strings, and nothing here parses them.
		/// </summary>
		public string	startDate;
		public string	endDate;
		public int		getIndex;
		public List<ExLoginBonusItemData>	list;
	}
	
	//--------------------------
	
	public class ExLoginBonusItemData
	{
		public bool		isCard;
		public string	name;
		public int		itemId;
		public int		itemCategory;
		public int		num;
		public int		display;
		/// <summary>
		/// These five trailing strings match, one for one, the parameters of
		/// WgtContinueLoginItem.SetCardDate.
		/// </summary>
		public string	keywordText;
		public string	flavorText;
		public string	voice;
		public string	graphic;
		public string	bgm;
	}
}

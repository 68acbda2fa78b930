/*
 * Holds one player's match data in arrays indexed by enums: longs, ints, strings, card id lists
 * and textures, each sized by its enum's MAX. Most flags are not stored; GetBool derives them from
 * those values. Three of the names returned by GetString are built from ids instead of being read
 * from storage. The copy constructor makes new arrays and lists, so changing the copy leaves the
 * source untouched, but the Texture objects are shared.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleData
{
	//対戦中のプレイヤー1人分のデータ
	public class PCDATA
	{
		public enum LONG
		{
			MID,
			CONTRY_ID,
			RANK_ID,
			AVATAR_ID,
			FLOOR_MAT_ID,
			SLEEVE_ID,
			RECOVER_CDID,
			USE_SELECT_CDID,
			MAX
		}

		public enum INTGER
		{
			FIRST,
			HP,
			PON_COUNT,
			PON_COUNT_USE,
			PON_LEVEL,
			MEMORY,
			MEMORY_MAX,
			MEMORY_BREAK,
			OVER_HEAT_USE,
			BTL_POINT,
			TITLE,
			WINS,
			REGAL_RANK,
			BRAIN_FLAG,
			DECK_COUNT,
			TRASH_COUNT,
			PARAM,
			SOUL_ADD,
			TIME_UP,
			USE_CARD_NUM,
			USE_CARD_SELECT,
			USE_CARD_NON_SELECT,
			USE_CARD_TRAP,
			USE_WAS_MEMORY,
			MAX
		}

		public enum STRING
		{
			NAME,
			AVATER_NAME,
			CLASS_NAME,
			COUNTORY_ICON,
			RANK_NAME,
			TITLE_NAME,
			REGAL_RANK,
			RECOVER_STR,
			SOULBURST_Lv0,
			SOULBURST_Lv1,
			SOULBURST_Lv2,
			SOULBURST_Lv3,
			TOKEN_Lv1,
			TOKEN_Lv2,
			TOKEN_Lv3,
			INFO_TOKEN_Lv1,
			INFO_TOKEN_Lv2,
			INFO_TOKEN_Lv3,
			MAX
		}

		public enum BOOL
		{
			INIT_F,
			WIN_F,
			RANK_F,
			REGAL_RANK_F,
			BRAIN_F,
			SOUL_F,
			SOUL_ADD_F,
			TOKEN_F,
			TRAP_F,
			RECOVER_F,
			BARRIER_F,
			SELECT_CARD_F,
			TIME_UP_F,
			MAX
		}

		public enum LIST
		{
			UNIT,
			SPELL,
			TRAP,
			VIRUS,
			SELECT_CARD,
			NON_SELECT_CARD,
			MAX
		}

		public enum TEXTURE
		{
			AVATER,
			RANK,
			TITLE,
			MAX
		}

		//ソウルバースト（PON_COUNT_USE）とオーバーヒート（OVER_HEAT_USE）の使用状態
		//値はそのまま保存され比べられる：使用済1、使用可2、スライド中3、決定5
		public enum SPECIALSTATE
		{
			NONE,
			USE_WAS,
			USE_OK,
			SELECT_SLIDE,
			SELECT_PUSH,
			SELECT_WAS,
			RESET,
			MAX
		}

		//ソウルバーストを使える数、時間切れで負けになる回数
		const int SOUL_MAX = 5;
		const int TIME_UP_MAX = 3;

		/// <summary>
		/// Each array has one slot for each enum member below MAX. Passing MAX, or a cast value out
		/// of range, throws IndexOutOfRangeException.
		/// </summary>
		long[] longs = new long[(int)LONG.MAX];
		int[] ints = new int[(int)INTGER.MAX];
		string[] strings = new string[(int)STRING.MAX];
		List<long>[] lists = new List<long>[(int)LIST.MAX];
		Texture[] textures = new Texture[(int)TEXTURE.MAX];

		public PCDATA()
		{
			// Strings and lists are filled, so no slot is null. longs and ints start at 0,
			// textures at null.
			for (int i = 0; i < strings.Length; i++) strings[i] = string.Empty;
			for (int i = 0; i < lists.Length; i++) lists[i] = new List<long>();
		}

		public PCDATA(PCDATA data_) : this()
		{
			// The lists were already created by this(), and AddRange fills them, so later adds to
			// either object stay separate. A null source throws.
			data_.longs.CopyTo(longs, 0);
			data_.ints.CopyTo(ints, 0);
			data_.strings.CopyTo(strings, 0);
			data_.textures.CopyTo(textures, 0);
			for (int i = 0; i < lists.Length; i++) lists[i].AddRange(data_.lists[i]);
		}

		public long GetLong(LONG type_) { return longs[(int)type_]; }
		public void SetLong(LONG type_, long value_) { longs[(int)type_] = value_; }
		public int GetInt(INTGER type_) { return ints[(int)type_]; }
		public void SetInt(INTGER type_, int value_) { ints[(int)type_] = value_; }
		//アバター・ランク・称号の絵の名前は番号から（ランクと称号は3桁）
		public string GetString(STRING type_)
		{
			switch (type_)
			{
				case STRING.AVATER_NAME: return GetLong(LONG.AVATAR_ID).ToString();
				// Rank and title numbers are padded to three digits, so 7 becomes "007"; the
				// avatar id is not padded, so 7 stays "7". Values stored in these three slots by
				// SetString are ignored here.
				case STRING.RANK_NAME: return GetLong(LONG.RANK_ID).ToString("D3");
				case STRING.TITLE_NAME: return GetInt(INTGER.TITLE).ToString("D3");
			}
			return strings[(int)type_];
		}
		/// <summary>
		/// Null is stored as empty, so stored slots never read back as null.
		/// </summary>
		public void SetString(STRING type_, string value_) { strings[(int)type_] = value_ ?? string.Empty; }
		public Texture GetTexture(TEXTURE type_) { return textures[(int)type_]; }
		public void SetTexture(TEXTURE type_, Texture tex_) { textures[(int)type_] = tex_; }

		List<long> GetList(LIST type_) { return lists[(int)type_]; }
		public void SetList(LIST type_, long cdid_)
		{
			// Adds a card only once and ignores duplicates, so each list acts as an ordered set,
			// and RemoveList takes out its single occurrence.
			if (!lists[(int)type_].Contains(cdid_)) lists[(int)type_].Add(cdid_);
		}
		public void RemoveList(LIST type_, long cdid_) { lists[(int)type_].Remove(cdid_); }

		//ソウルバーストの説明（レベル0から順）
		public void SetSoulBusrtTexts(string[] texts_)
		{
			// Copies at most four texts, Lv0 to Lv3, by enum arithmetic: 6 texts fill four slots,
			// while 2 texts fill Lv0 and Lv1 and leave the rest as they were. A null texts_
			// throws; a null entry is stored as empty.
			for (int i = 0; i < texts_.Length && i <= STRING.SOULBURST_Lv3 - STRING.SOULBURST_Lv0; i++)
			{
				SetString(STRING.SOULBURST_Lv0 + i, texts_[i]);
			}
		}

		//持っている値から決まるフラグ
		public bool GetBool(BOOL type_, long cdid_ = 0, TCGCommon.GAMETYPE game_ = TCGCommon.GAMETYPE.MAX, ConnectControl.STATUS status_ = ConnectControl.STATUS.MAX)
		{
			switch (type_)
			{
				case BOOL.INIT_F: return GetLong(LONG.MID) != 0;
				case BOOL.WIN_F: return GetInt(INTGER.WINS) > 0;
				// Rank flags hold only in rank games; with the default game_ of MAX they are
				// false.
				case BOOL.RANK_F: return game_ == TCGCommon.GAMETYPE.RANK && GetLong(LONG.RANK_ID) != 0;
				case BOOL.REGAL_RANK_F: return game_ == TCGCommon.GAMETYPE.RANK && GetInt(INTGER.REGAL_RANK) > 0;
				case BOOL.BRAIN_F: return GetInt(INTGER.BRAIN_FLAG) != 0;
				// SOUL_F needs a stored PON_COUNT of at least 5, and TIME_UP_F needs at least 3
				// time-ups: 3 gives true, 2 gives false.
				case BOOL.SOUL_F: return GetInt(INTGER.PON_COUNT) >= SOUL_MAX;
				case BOOL.SOUL_ADD_F: return GetInt(INTGER.SOUL_ADD) != 0;
				case BOOL.TOKEN_F: return GetString(STRING.TOKEN_Lv1) != string.Empty;
				case BOOL.TRAP_F: return GetList(LIST.TRAP).Count != 0;
				case BOOL.RECOVER_F: return GetLong(LONG.RECOVER_CDID) != 0;
				case BOOL.BARRIER_F: return GetInt(INTGER.PARAM) != 0;
				// Only SELECT_CARD_F reads cdid_.
				case BOOL.SELECT_CARD_F: return GetList(LIST.SELECT_CARD).Contains(cdid_);
				case BOOL.TIME_UP_F: return GetInt(INTGER.TIME_UP) >= TIME_UP_MAX;
			}
			// Members without a case, and MAX, give false.
			return false;
		}
	}
}

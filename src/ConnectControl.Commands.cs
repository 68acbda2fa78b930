using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using UnityEngine.Networking;
using System;

public partial class ConnectControl : AppBaseControl
{
	void UpdataCommond(JsonData json_)
	{
		if (json_ == null)
		{
			return;
		}
		string cmdLog = json_.ToJson();
		TCGCommon.BattleDebugLog("UpdataCommond::" + cmdLog);

		int jsonCount = json_.Count;
		for (int cmd = 0; cmd < jsonCount; cmd++)
		{
			BattleData.CommondData commond = null;
			string cmdStr = (((IDictionary)(json_[cmd])).Contains("type")) ? json_[cmd]["type"].ToString() : string.Empty;
			long cmdMid = (((IDictionary)(json_[cmd])).Contains("mid")) ? long.Parse(json_[cmd]["mid"].ToString()) : 0;
			COMMOND cmdType = (cmdBaseList.ContainsKey(cmdStr)) ? cmdBaseList[cmdStr] : COMMOND.MAX;
			switch (cmdType)
			{
				case COMMOND.DRAW:                       //各プレイヤーのドロー
				case COMMOND.DRAW_OS:                        //対戦相手ドロー
				case COMMOND.BACK_HAND:          //キャラ召喚時、手札・場にある色を破棄
				case COMMOND.DUST_HAND_ALL:              //ターンの開始時、キャラ召喚時に破棄した色を戻す
				case COMMOND.UNIT_BACK_DECK:             //引数分の場札をデッキに戻し、戻した数分1枚ドロー
				case COMMOND.HAND_BACK_DECK:             //引数分の手札をデッキに戻し、戻した数分1枚ドロー
				case COMMOND.REVIVE_HAND:                    //手札に戻す
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);

						long[] drwId = new long[0];
						long[] dstId = new long[0];

						if (((IDictionary)(json_[cmd])).Contains("cd_data"))
						{
							msg = json_[cmd]["cd_data"].ToJson();
							TCGCommon.BattleDebugLog(msg);

							BattleData.CARDDATA data = new BattleData.CARDDATA();
							JsonData tcd = JsonMapper.ToObject(msg);
							data = SetCardData(tcd, data);
							AddDetialData(data.GetId());
							AddCardData(data.GetId(), data);
							AddTexData(data.GetMID());
							AddVoiceData(data.GetId());
							drwId = new long[]{data.GetId()};
						}
						else
						{
							int handCount = (((IDictionary)(json_[cmd])).Contains("hnd_cdid")) ? json_[cmd]["hnd_cdid"].Count : 0;
							drwId = new long[handCount];
							for (int i = 0; i < drwId.Length; i++)
							{
								drwId[i] = int.Parse(json_[cmd]["hnd_cdid"][i].ToString());
							}

							int dstCount = (((IDictionary)(json_[cmd])).Contains("dst_cdid")) ? json_[cmd]["dst_cdid"].Count : 0;
							dstId = new long[dstCount];
							for (int i = 0; i < dstId.Length; i++)
							{
								dstId[i] = int.Parse(json_[cmd]["dst_cdid"][i].ToString());
							}
						}

						BattleData.DrawData.Draw draw = new BattleData.DrawData.Draw(drwId, dstId);

						commond = new BattleData.DrawData(cmdType, cmdMid, draw);
					}
					break;
				case COMMOND.MULLIGAN:					//マリガン
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int count = json_[cmd]["bef_cdid"].Count;
						long[] befId = new long[count];
						for (int i = 0; i < count; i++)
						{
							befId[i] = int.Parse(json_[cmd]["bef_cdid"][i].ToString());
						}
						count = json_[cmd]["aft_cdid"].Count;
						long[] aftId = new long[count];
						for (int i = 0; i < count; i++)
						{
							aftId[i] = int.Parse(json_[cmd]["aft_cdid"][i].ToString());
						}

						BattleData.DrawData.Draw draw = new BattleData.DrawData.Draw(aftId, befId);

						commond = new BattleData.DrawData(cmdType, cmdMid, draw);
					}
					break;
				case COMMOND.MEMORY_CHARGE:				//メモリーチャージ
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int msum = int.Parse(json_[cmd]["mem_cur"].ToString());
						int flag = (((IDictionary)(json_[cmd])).Contains("reboot_flag")) ? int.Parse(json_[cmd]["reboot_flag"].ToString()) : 0;

						BattleData.MemoryData.Memory memory = new BattleData.MemoryData.Memory(0, 0, msum, flag);

						commond = new BattleData.MemoryData(cmdType, cmdMid, memory);
					}
					break;
				case COMMOND.MEMORY_ADD:				//メモリー加算
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int max = int.Parse(json_[cmd]["ad_max"].ToString());
						int add = int.Parse(json_[cmd]["ad_cur"].ToString());

						BattleData.MemoryData.Memory memory = new BattleData.MemoryData.Memory(max, add, 0, 0);

						commond = new BattleData.MemoryData(cmdType, cmdMid, memory);
					}
					break;
				case COMMOND.MEMORY_SUBTRACT:			//メモリー減算
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int max = (((IDictionary)(json_[cmd])).Contains("sb_max")) ? int.Parse(json_[cmd]["sb_max"].ToString()) : 0;
						int cur = (((IDictionary)(json_[cmd])).Contains("sb_cur")) ? int.Parse(json_[cmd]["sb_cur"].ToString()) : 0;

						BattleData.MemoryData.Memory memory = new BattleData.MemoryData.Memory(max, cur, 0, 0);

						commond = new BattleData.MemoryData(cmdType, cmdMid, memory);
					}
					break;
				case COMMOND.MEMORY_BREAK:              //メモリーブレイク
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int dst = int.Parse(json_[cmd]["dst"].ToString());
						int size = int.Parse(json_[cmd]["mem_cur"].ToString());
						int max = int.Parse(json_[cmd]["mem_max"].ToString());

						BattleData.MemoryData.Memory memory = new BattleData.MemoryData.Memory(max, size, dst, 0);

						commond = new BattleData.MemoryData(cmdType, cmdMid, memory);
					}
					break;
				case COMMOND.ATTACK_CHARGE:				//攻撃権チャージ
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int count = json_[cmd]["unit"].Count;
						int[] num = new int[count];
						int[] pow = new int[count];
						long[] id = new long[count];
						for (int i = 0; i < count; i++)
						{
							int n = int.Parse(json_[cmd]["unit"][i]["atk"].ToString());
							int p = int.Parse(json_[cmd]["unit"][i]["atk_st"].ToString());
							long d = long.Parse(json_[cmd]["unit"][i]["cdid"].ToString());

							num[i] = n;
							pow[i] = p;
							id[i] = d;
						}
						BattleData.AttckChargeData.AttackCharge ATK = new BattleData.AttckChargeData.AttackCharge(num, id, pow);

						commond = new BattleData.AttckChargeData(cmdType, cmdMid, ATK);
					}
					break;
				case COMMOND.ATTACK_UNIT:				//キャラ攻撃
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long atk = long.Parse(json_[cmd]["cdid"].ToString());
						int sel = int.Parse(json_[cmd]["sel"].ToString());
						long target = long.Parse(json_[cmd]["sid"].ToString());
						long evoId = long.Parse(json_[cmd]["efid"].ToString());
						int uAtk = int.Parse(json_[cmd]["atk"].ToString());

						BattleData.AttackData.Attack AT = new BattleData.AttackData.Attack(atk, sel, target, evoId, uAtk);

						commond = new BattleData.AttackData(cmdType, cmdMid, AT);
					}
					break;
				case COMMOND.DAMAGE_UNIT:				//ダメージ
				case COMMOND.DAMAGE_USER:
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long dmgId = (((IDictionary)(json_[cmd])).Contains("cdid")) ? long.Parse(json_[cmd]["cdid"].ToString()) : 0;
						int hp = (((IDictionary)(json_[cmd])).Contains("hp_cur")) ? int.Parse(json_[cmd]["hp_cur"].ToString()) : 0;
						int dmg = int.Parse(json_[cmd]["dmg"].ToString());
						long evoId = long.Parse(json_[cmd]["efid"].ToString());
						int multi = (((IDictionary)(json_[cmd])).Contains("multi")) ? int.Parse(json_[cmd]["multi"].ToString()) : 0;
						int index = (((IDictionary)(json_[cmd])).Contains("index")) ? int.Parse(json_[cmd]["index"].ToString()) : 0;
						int count = (((IDictionary)(json_[cmd])).Contains("count")) ? int.Parse(json_[cmd]["count"].ToString()) : 0;

						BattleData.DamageData.Damage DMG = new BattleData.DamageData.Damage(dmgId, hp, dmg, evoId, multi, index, count);

						commond = new BattleData.DamageData(cmdType, cmdMid, DMG);
					}
					break;
				case COMMOND.RECOVER_UNIT:				//ヒール
				case COMMOND.RECOVER_USER:
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long rcvId = (((IDictionary)(json_[cmd])).Contains("cdid")) ? long.Parse(json_[cmd]["cdid"].ToString()) : 0;
						int recover = int.Parse(json_[cmd]["recv"].ToString());

						BattleData.RecoverData.Recover RVR = new BattleData.RecoverData.Recover(rcvId, recover);

						commond = new BattleData.RecoverData(cmdType, cmdMid, RVR);
					}
					break;
				case COMMOND.SUMMON_UNIT:				//召喚
				case COMMOND.SUMMON_UNIT_OS:				//召喚
				case COMMOND.SUMMON_UNIT_OS_SUB:			//サブパートナー召喚
				case COMMOND.SUMMON_UNIT_OS_TRS:          //背番号：何かしらの理由でサブパートナーから変身した際の召喚演出に使う
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						BattleData.CARDDATA data = new BattleData.CARDDATA();
						if (((IDictionary)(json_[cmd])).Contains("cd_data"))
						{
							msg = json_[cmd]["cd_data"].ToJson();
							TCGCommon.BattleDebugLog(msg);
							JsonData tcd = JsonMapper.ToObject(msg);
							data = SetCardData(tcd, data);
							AddDetialData(data.GetId());
							AddCardData(data.GetId(), data);
							AddTexData(data.GetMID());
							AddVoiceData(data.GetId());
						}
						long id = (((IDictionary)(json_[cmd])).Contains("cdid")) ? long.Parse(json_[cmd]["cdid"].ToString()) : data.GetId();
						int pos = int.Parse(json_[cmd]["pos"].ToString());
						int outHand = (((IDictionary)(json_[cmd])).Contains("oh")) ? int.Parse(json_[cmd]["oh"].ToString()) : 0;
						long evoId = long.Parse(json_[cmd]["efid"].ToString());
						int summonAtk = int.Parse(json_[cmd]["atk"].ToString());
						int summonAtkSt = (((IDictionary)(json_[cmd])).Contains("atk_st")) ? int.Parse(json_[cmd]["atk_st"].ToString()) : 0;
						int fieldCnt = (((IDictionary)(json_[cmd])).Contains("fld")) ? json_[cmd]["fld"].Count : 0;
						long[] field = (fieldCnt == 0) ? new long[0] : new long[fieldCnt];
						for (int i = 0; i < field.Length; i++)
						{
							long f = long.Parse(json_[cmd]["fld"][i].ToString());
							field[i] = f;
						}
						long rose = (((IDictionary)(json_[cmd])).Contains("bs_cdid")) ? long.Parse(json_[cmd]["bs_cdid"].ToString()) : 0;
						int extSkill = (((IDictionary)(json_[cmd])).Contains("ext_skill")) ? int.Parse(json_[cmd]["ext_skill"].ToString()) : 0;

						BattleData.SummonData.Summon SU = new BattleData.SummonData.Summon(id, pos, outHand, evoId, summonAtk, summonAtkSt, field, rose, extSkill);

						commond = new BattleData.SummonData(cmdType, cmdMid, SU);
						if (uiControl.summonId == id)
						{
							commond = null;
						}
					}
					break;
				case COMMOND.ROB_UNIT:					//ロビン召喚
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int pos = int.Parse(json_[cmd]["pos"].ToString());
						long evoId = long.Parse(json_[cmd]["efid"].ToString());
						int summonAtk = int.Parse(json_[cmd]["atk"].ToString());
						int SummonAtkSt = (((IDictionary)(json_[cmd])).Contains("atk_st")) ? int.Parse(json_[cmd]["atk_st"].ToString()) : 0;
						long rose = long.Parse(json_[cmd]["rob_cdid"].ToString());
						int extSkill = (((IDictionary)(json_[cmd])).Contains("ext_skill")) ? int.Parse(json_[cmd]["ext_skill"].ToString()) : 0;
						BattleData.CARDDATA data = new BattleData.CARDDATA();
						if (((IDictionary)(json_[cmd])).Contains("cd_data"))
						{
							msg = json_[cmd]["cd_data"].ToJson();
							TCGCommon.BattleDebugLog(msg);
							JsonData tcd = JsonMapper.ToObject(msg);
							data = SetCardData(tcd, data);
							AddDetialData(data.GetId());
							SetDetialList(data.GetId(), GetDetialList(rose), false);
							BattleData.CARDDATA ubd = GetBaseCardData(rose);
							if (ubd.GetId() != data.GetId())
							{
								ubd.SetCDID(data.GetId());
							}
							AddCardData(data.GetId(), ubd);
							SetCardData(data.GetId(), data);
							AddTexData(data.GetMID());
							AddVoiceData(data.GetId());
						}
						long id = data.GetId();

						BattleData.SummonData.Summon SU = new BattleData.SummonData.Summon(id, pos, 0, evoId, summonAtk, SummonAtkSt, new long[0], rose, extSkill);

						commond = new BattleData.SummonData(cmdType, cmdMid, SU);
					}
					break;


				case COMMOND.SET_TRAP:					//トラップカード
				case COMMOND.SET_TRAP_OS:				//対戦相手トラップカード
				case COMMOND.BOOT_TRAP:					//起動
				case COMMOND.DUST_TRAP:					//トラップ効果使用後場から退避
				case COMMOND.TURN_COUNT:				//ターンカウント
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						BattleData.CARDDATA data = new BattleData.CARDDATA();
						if (((IDictionary)(json_[cmd])).Contains("cd_data"))
						{
							msg = json_[cmd]["cd_data"].ToJson();
							TCGCommon.BattleDebugLog(msg);
							JsonData tcd = JsonMapper.ToObject(msg);
							data = SetCardData(tcd, data);
							AddDetialData(data.GetId());
							AddCardData(data.GetId(), data);
							AddTexData(data.GetMID());
							AddVoiceData(data.GetId());
						}

						long id = (((IDictionary)(json_[cmd])).Contains("cdid")) ? long.Parse(json_[cmd]["cdid"].ToString()) : data.GetId();
						long evoId = (((IDictionary)(json_[cmd])).Contains("efid")) ? long.Parse(json_[cmd]["efid"].ToString()) : 0;
						int fieldCnt = (((IDictionary)(json_[cmd])).Contains("fld")) ? json_[cmd]["fld"].Count : 0;
						long[] field = new long[fieldCnt];
						for (int i = 0; i < fieldCnt; i++)
						{
							field[i] = long.Parse(json_[cmd]["fld"][i].ToString());
						}
						int pos = (((IDictionary)(json_[cmd])).Contains("pos")) ? int.Parse(json_[cmd]["pos"].ToString()) : -1;
						if (pos != -1)
						{
							field = new long[1];
							field[0] = id;
						}
						else
						{
							pos = 0;
						}

						int cnt = (((IDictionary)(json_[cmd])).Contains("cnt")) ? int.Parse(json_[cmd]["cnt"].ToString()) : 0;
						int target = (((IDictionary)(json_[cmd])).Contains("target")) ? int.Parse(json_[cmd]["target"].ToString()) : 0;
						long t_Cdid = (((IDictionary)(json_[cmd])).Contains("t_Cdid")) ? int.Parse(json_[cmd]["t_Cdid"].ToString()) : 0;
						BattleData.TrapData.Trap TP = new BattleData.TrapData.Trap(id, evoId, field, pos, cnt, target, t_Cdid);

						commond = new BattleData.TrapData(cmdType, cmdMid, TP);
					}
					break;
				case COMMOND.BOOST_UNIT:				//キャラブースト
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long bstCdid = long.Parse(json_[cmd]["cdid"].ToString());
						long sid = long.Parse(json_[cmd]["sid"].ToString());
						long evoId = long.Parse(json_[cmd]["efid"].ToString());

						BattleData.BoostData.Boost BT = new BattleData.BoostData.Boost(bstCdid, sid, evoId);

						commond = new BattleData.BoostData(cmdType, cmdMid, BT);
					}
					break;
				case COMMOND.USE_SPELL:					//魔法カード
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long cdid = long.Parse(json_[cmd]["cdid"].ToString());
						long sid = long.Parse(json_[cmd]["sid"].ToString());
						int sel = int.Parse(json_[cmd]["sel"].ToString());
						int oh = int.Parse(json_[cmd]["oh"].ToString());
						long efId = long.Parse(json_[cmd]["efid"].ToString());
						long sefId = long.Parse(json_[cmd]["s_efid"].ToString());

						BattleData.SpellData.Spell SP = new BattleData.SpellData.Spell(cdid, sid, sel, oh, efId, sefId);

						commond = new BattleData.SpellData(cmdType, cmdMid, SP);
					}
					break;
				case COMMOND.USE_PON:                       //パワーオプション使用
				case COMMOND.BOOT_SKILL:                //起動ソウルバースト（ｺﾏﾝﾄﾞはﾌﾞｰｽﾄスキル起動と同じ）
				case COMMOND.BOOT_UNIT_CHARGE:               //起動しているソウルバーストの攻撃権チャージ
				case COMMOND.BOOT_TRIGGER:              //起動
				case COMMOND.RESET_UNIT_CHARGE:          //対象カードの攻撃権チャージをリセット
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long skillCdid = (((IDictionary)(json_[cmd])).Contains("cdid")) ? long.Parse(json_[cmd]["cdid"].ToString()) : 0;
						long skillEvoId = (((IDictionary)(json_[cmd])).Contains("efid")) ? long.Parse(json_[cmd]["efid"].ToString()) : 0;
						int skillParam = (((IDictionary)(json_[cmd])).Contains("count")) ? int.Parse(json_[cmd]["count"].ToString()) : 0;
						skillParam = (((IDictionary)(json_[cmd])).Contains("param")) ? int.Parse(json_[cmd]["param"].ToString()) : skillParam;

						BattleData.SkillData.Skill SK = new BattleData.SkillData.Skill(skillCdid, skillEvoId, skillParam);

						commond = new BattleData.SkillData(cmdType, cmdMid, SK);
					}
					break;
				case COMMOND.DUST_UNIT:                             //廃棄
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long dstCdid = long.Parse(json_[cmd]["cdid"].ToString());
						long evoId = (((IDictionary)(json_[cmd])).Contains("efid")) ? long.Parse(json_[cmd]["efid"].ToString()) : 0;
						BattleData.DustData.Dust DS = new BattleData.DustData.Dust(dstCdid, evoId);
						commond = new BattleData.DustData(cmdType, cmdMid, DS);
					}
					break;
				case COMMOND.PON_ADD:                        //パワーオプション加算
				case COMMOND.PON_SUB:                        //パワーオプション減算
				case COMMOND.PON_SET:               //パワーオプション設置
				case COMMOND.PON_RESET:                  //パワーオプションリセット
 					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int pon = (((IDictionary)(json_[cmd])).Contains("pon_ad")) ? int.Parse(json_[cmd]["pon_ad"].ToString()) : 0;
						pon = (((IDictionary)(json_[cmd])).Contains("pon_sub")) ? int.Parse(json_[cmd]["pon_sub"].ToString()) : pon;
						pon = (((IDictionary)(json_[cmd])).Contains("pon_set")) ? int.Parse(json_[cmd]["pon_set"].ToString()) : pon;

						BattleData.PonData.Pon PON = new BattleData.PonData.Pon(pon);

						commond = new BattleData.PonData(cmdType, cmdMid, PON);
					}
					break;
				case COMMOND.STATUS_ADD:                     //ステータス加算
				case COMMOND.STATUS_DOWN:                    //ステータス減算
				case COMMOND.KEY_ADD:               //キーワード加算
				case COMMOND.KEY_REM:               //キーワード削除
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long cdid = long.Parse(json_[cmd]["cdid"].ToString());
						int P = 0, B = 0, PB = 0;
						int[] powChange ={ P, B, PB };
						int H = 0, HB = 0, HBB = 0;
						int[] hpChange ={ H, HB, HBB };
						int M = 0, MB = 0, MBB = 0;
						int[] costChange ={ M, MB, MBB };
						int keyIdListCount = 0;
						long[] keyIdList = new long[keyIdListCount];
						long causeCdId = (((IDictionary)(json_[cmd])).Contains("cause_mid")) ? (int.Parse(json_[cmd]["cause_mid"].ToString())) : 0;
						long causeMId = (((IDictionary)(json_[cmd])).Contains("cause_cdid")) ? (int.Parse(json_[cmd]["cause_cdid"].ToString())) : 0;
						int turnEnd = (((IDictionary)(json_[cmd])).Contains("turn_end")) ? int.Parse(json_[cmd]["turn_end"].ToString()) : 0;
                        string funcTxt = (((IDictionary)(json_[cmd])).Contains("func_txt")) ? json_[cmd]["func_txt"].ToString() : string.Empty; //情報ウィンドウ用のテキストを受け取る

						bool pow = false;
						bool hp = false;
						bool cost = false;

						if (((IDictionary)(json_[cmd])).Contains("pow"))
						{
							pow = true;
							P = (((IDictionary)(json_[cmd])).Contains("pow")) ? int.Parse(json_[cmd]["pow"].ToString()) : 0;
							B = (((IDictionary)(json_[cmd])).Contains("pow_b")) ? int.Parse(json_[cmd]["pow_b"].ToString()) : 0;
							PB = (((IDictionary)(json_[cmd])).Contains("pow_bns")) ? int.Parse(json_[cmd]["pow_bns"].ToString()) : 0;
							powChange[0] = P;
							powChange[1] = B;
							powChange[2] = PB;
						}

						if (((IDictionary)(json_[cmd])).Contains("hp"))
						{
							hp = true;
							H = (((IDictionary)(json_[cmd])).Contains("hp")) ? int.Parse(json_[cmd]["hp"].ToString()) : 0;
							HB = (((IDictionary)(json_[cmd])).Contains("hp_b")) ? int.Parse(json_[cmd]["hp_b"].ToString()) : 0;
							HBB = (((IDictionary)(json_[cmd])).Contains("hp_bns")) ? int.Parse(json_[cmd]["hp_bns"].ToString()) : 0;
							hpChange[0] = H;
							hpChange[1] = HB;
							hpChange[2] = HBB;
						}

						if (((IDictionary)(json_[cmd])).Contains("cst"))
						{
							cost = true;
							M = (((IDictionary)(json_[cmd])).Contains("cst")) ? int.Parse(json_[cmd]["cst"].ToString()) : 0;
							MB = (((IDictionary)(json_[cmd])).Contains("cst_m")) ? int.Parse(json_[cmd]["cst_m"].ToString()) : 0;
							MBB = (((IDictionary)(json_[cmd])).Contains("cst_bns")) ? int.Parse(json_[cmd]["cst_bns"].ToString()) : 0;
							costChange[0] = M;
							costChange[1] = MB;
							costChange[2] = MBB;
						}

						if (((IDictionary)(json_[cmd])).Contains("keyword_id"))
						{
							keyIdListCount = ((IDictionary)(json_[cmd])).Contains("keyword_id") ? 1 : 0;
							keyIdList = new long[keyIdListCount];
							for (int i = 0; i < keyIdListCount; i++)
							{
								keyIdList[i] = long.Parse(json_[cmd]["keyword_id"].ToString());
							}
						}

                        BattleData.StatusBonusData.Bonus BN = new BattleData.StatusBonusData.Bonus(cdid, powChange, hpChange, costChange, keyIdList);
						BN.SetChangePow(pow);
						BN.SetChangeHp(hp);
						BN.SetChangeCost(cost);

                        commond = new BattleData.StatusBonusData(cmdType, cmdMid, BN, causeCdId, causeMId, funcTxt, turnEnd);
                    }
					break;
				case COMMOND.STATUS_CHANGE:
				case COMMOND.STATUS_CHANGE_USER:         //ステータス変動
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long cdid = (((IDictionary)(json_[cmd])).Contains("cdid")) ? long.Parse(json_[cmd]["cdid"].ToString()) : 0;
						int powP = 0, powB = 0, powBB = 0;
						int[] powChange ={ powP, powB, powBB };
						int hpH = 0, hpB = 0, hpBB = 0;
						int[] hpChange ={ hpH, hpB, hpBB };
						int costM = 0, costMB = 0, costMBB = 0;
						int[] costChange ={ costM, costMB, costMBB};
						long causeCdId = (((IDictionary)(json_[cmd])).Contains("cause_mid")) ? (int.Parse(json_[cmd]["cause_mid"].ToString())) : 0;
						long causeMId = (((IDictionary)(json_[cmd])).Contains("cause_cdid")) ? (int.Parse(json_[cmd]["cause_cdid"].ToString())) : 0;
						string funcTxt = (((IDictionary)(json_[cmd])).Contains("func_txt")) ? json_[cmd]["func_txt"].ToString() : string.Empty; //情報ウィンドウ用

						bool pow = false;
						bool hp = false;
						bool cost = false;

						if (((IDictionary)(json_[cmd])).Contains("st_pow"))
						{
							pow = true;
							powP = (((IDictionary)(json_[cmd])).Contains("st_pow")) ? int.Parse(json_[cmd]["st_pow"].ToString()) : 0;
							powB = (((IDictionary)(json_[cmd])).Contains("st_pow_b")) ? int.Parse(json_[cmd]["st_pow_b"].ToString()) : 0;
							powBB = (((IDictionary)(json_[cmd])).Contains("st_pow_bns")) ? int.Parse(json_[cmd]["st_pow_bns"].ToString()) : 0;
							powChange[0] = powP;
							powChange[1] = powB;
							powChange[2] = powBB;
						}

						if (((IDictionary)(json_[cmd])).Contains("st_hp"))
						{
							hp = true;
							hpH = (((IDictionary)(json_[cmd])).Contains("st_hp")) ? int.Parse(json_[cmd]["st_hp"].ToString()) : 0;
							hpB = (((IDictionary)(json_[cmd])).Contains("st_hp_b")) ? int.Parse(json_[cmd]["st_hp_b"].ToString()) : 0;
							hpBB = (((IDictionary)(json_[cmd])).Contains("st_hp_bns")) ? int.Parse(json_[cmd]["st_hp_bns"].ToString()) : 0;
							hpChange[0] = hpH;
							hpChange[1] = hpB;
							hpChange[2] = hpBB;
						}

						if (((IDictionary)(json_[cmd])).Contains("st_cst"))
						{
							cost = true;
							costM = (((IDictionary)(json_[cmd])).Contains("st_cst")) ? int.Parse(json_[cmd]["st_cst"].ToString()) : 0;
							costMB = (((IDictionary)(json_[cmd])).Contains("st_cst_b")) ? int.Parse(json_[cmd]["st_cst_b"].ToString()) : 0;
							costMBB = (((IDictionary)(json_[cmd])).Contains("st_cst_bns")) ? int.Parse(json_[cmd]["st_cst_bns"].ToString()) : 0;
							costChange[0] = costM;
							costChange[1] = costMB;
							costChange[2] = costMBB;
						}

						BattleData.StatusChangeData.Change ST = new BattleData.StatusChangeData.Change(cdid, powChange, hpChange, costChange);
						ST.SetChangePow(pow);
						ST.SetChangeHp(hp);
						ST.SetChangeCost(cost);

						commond = new BattleData.StatusChangeData(cmdType, cmdMid, ST, causeCdId, causeMId, funcTxt);
					}
					break;
				case COMMOND.STATUS_CHANGE_PAYMENT_METHOD_OF_COST:	//コスト支払い方法をステータス変化
				{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long cdid = (((IDictionary)(json_[cmd])).Contains("cdid")) ? long.Parse(json_[cmd]["cdid"].ToString()) : 0;
						long causeCdId = (((IDictionary)(json_[cmd])).Contains("cause_mid")) ? (int.Parse(json_[cmd]["cause_mid"].ToString())) : 0;
						long causeMId = (((IDictionary)(json_[cmd])).Contains("cause_cdid")) ? (int.Parse(json_[cmd]["cause_cdid"].ToString())) : 0;
						string funcTxt = (((IDictionary)(json_[cmd])).Contains("func_txt")) ? json_[cmd]["func_txt"].ToString() : string.Empty;
						PAYMENT_METHOD_OF_COST paymentMethodOfCost = (PAYMENT_METHOD_OF_COST)(((IDictionary)(json_[cmd])).Contains("payment_method_of_cost") ? int.Parse(json_[cmd]["payment_method_of_cost"].ToString()) : 0);
						long paymentMethodOfCostByUserId = (((IDictionary)(json_[cmd])).Contains("payment_method_of_cost_by_user_id")) ? long.Parse(json_[cmd]["payment_method_of_cost_by_user_id"].ToString()) : 0;
						long paymentMethodOfCostByCdid = (((IDictionary)(json_[cmd])).Contains("payment_method_of_cost_by_cdid")) ? long.Parse(json_[cmd]["payment_method_of_cost_by_cdid"].ToString()) : 0;

						BattleData.StatusChangePaymentMethodOfCostData.ChangePaymentMethodOfCost ST = new BattleData.StatusChangePaymentMethodOfCostData.ChangePaymentMethodOfCost(cdid, paymentMethodOfCost,paymentMethodOfCostByUserId ,paymentMethodOfCostByCdid);
						ST.SetChangePaymentMethodOfCost(true);

						commond = new BattleData.StatusChangePaymentMethodOfCostData(cmdType, cmdMid, ST, causeCdId, causeMId, funcTxt);
					}
					break;
				case COMMOND.STATUS_RESET:
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int[] crrCost ={ 0, 0, 0 };
						int[] crrPow ={ 0, 0, 0 };
						int[] crrHp ={ 0, 0, 0 };
						long causeCdId = (((IDictionary)(json_[cmd])).Contains("cause_mid")) ? (int.Parse(json_[cmd]["cause_mid"].ToString())) : 0;
						long causeMId = (((IDictionary)(json_[cmd])).Contains("cause_cdid")) ? (int.Parse(json_[cmd]["cause_cdid"].ToString())) : 0;
						string funcTxt = (((IDictionary)(json_[cmd])).Contains("func_txt")) ? json_[cmd]["func_txt"].ToString() : string.Empty; //情報ウィンドウ用

						long cdid = long.Parse(json_[cmd]["cdid"].ToString());
						int cost = (((IDictionary)(json_[cmd])).Contains("cost")) ? int.Parse(json_[cmd]["cost"].ToString()) : 0;
						int costBas = (((IDictionary)(json_[cmd])).Contains("cost_b")) ? int.Parse(json_[cmd]["cost_b"].ToString()) : 0;
						int costBns = (((IDictionary)(json_[cmd])).Contains("cost_bns_")) ? int.Parse(json_[cmd]["cost_bns_"].ToString()) : 0;
						crrCost[0] = cost;
						crrCost[1] = costBas;
						crrCost[2] = costBns;

						int pow = (((IDictionary)(json_[cmd])).Contains("pow")) ? int.Parse(json_[cmd]["pow"].ToString()) : 0;
						int powMax = (((IDictionary)(json_[cmd])).Contains("pow_max")) ? int.Parse(json_[cmd]["pow_max"].ToString()) : 0;
						int powBns = (((IDictionary)(json_[cmd])).Contains("pow_bns")) ? int.Parse(json_[cmd]["pow_bns"].ToString()) : 0;
						crrPow[0] = pow;
						crrPow[1] = powMax;
						crrPow[2] = powBns;

						int hp = (((IDictionary)(json_[cmd])).Contains("hp")) ? int.Parse(json_[cmd]["hp"].ToString()) : 0;
						int hpMax = (((IDictionary)(json_[cmd])).Contains("hp_max")) ? int.Parse(json_[cmd]["hp_max"].ToString()) : 0;
						int hpBns = (((IDictionary)(json_[cmd])).Contains("hp_bns")) ? int.Parse(json_[cmd]["hp_bns"].ToString()) : 0;
						crrHp[0] = hp;
						crrHp[1] = hpMax;
						crrHp[2] = hpBns;

						int extSkill = (((IDictionary)(json_[cmd])).Contains("ext_skill")) ? int.Parse(json_[cmd]["ext_skill"].ToString()) : 0;

                        BattleData.StatusResetData.Reset RST = new BattleData.StatusResetData.Reset(cdid, crrCost, crrPow, crrHp, extSkill);

                        commond = new BattleData.StatusResetData(cmdType, cmdMid, RST, causeCdId, causeMId, funcTxt);
					}
					break;
				case COMMOND.REVIVE_UNIT://復活
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);

						long cdid = long.Parse(json_[cmd]["cdid"].ToString());
						int pos = (((IDictionary)(json_[cmd])).Contains("pos")) ? int.Parse(json_[cmd]["pos"].ToString()) : 0;
						int atk = (((IDictionary)(json_[cmd])).Contains("atk")) ? int.Parse(json_[cmd]["atk"].ToString()) : 0;
						int atkSt = (((IDictionary)(json_[cmd])).Contains("atk_st")) ? int.Parse(json_[cmd]["atk_st"].ToString()) : 0;
						int cost = int.Parse(json_[cmd]["cost"].ToString());
						int pow = int.Parse(json_[cmd]["pow"].ToString());
						int pow_max = int.Parse(json_[cmd]["pow_max"].ToString());
						int hp = int.Parse(json_[cmd]["hp"].ToString());
						int hp_max = int.Parse(json_[cmd]["hp_max"].ToString());
						int keywordsNum = json_[cmd]["keyword_ids"].Count;
						long[] keyIds = new long[keywordsNum];
						for (int i = 0; i < keywordsNum; i++)
						{
							keyIds[i] = long.Parse(json_[cmd]["keyword_ids"][i].ToString());
						}
						int extSkill = (((IDictionary)(json_[cmd])).Contains("ext_skill")) ? int.Parse(json_[cmd]["ext_skill"].ToString()) : 0;
						BattleData.ReviveData.Revive rev = new BattleData.ReviveData.Revive(cdid, atk, atkSt, pos, cost, pow, pow_max, hp, hp_max, keyIds, extSkill);

						commond = new BattleData.ReviveData(cmdType, cmdMid, rev);
					}
					break;

				case COMMOND.TURN_END:
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long drawID = (((IDictionary)(json_[cmd])).Contains("next_mid")) ? int.Parse(json_[cmd]["next_mid"].ToString()) : 0;
						gameData.SetNextMID(drawID);
						commond = new BattleData.CommondData(cmdType, cmdMid);
					}
					break;
				case COMMOND.GAME_END:                   //ゲーム終了
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);

						int res = int.Parse(json_[cmd]["result"].ToString());

						BattleData.EndData.End END = new BattleData.EndData.End(res);

						commond = new BattleData.EndData(cmdType, cmdMid, END);

						if (GetMiD() != commond.GetUSERID())
						{
							TCGCommon.BattleDebugLog("CMDDESTROY::" + cmdType.ToString() + msg);
							commond = null;
						}
					}
					break;
				case COMMOND.COM_ACT:
					{
						break;
					}
				case COMMOND.ERROR_CMD:
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						BattleData.ApiData api = GetSaveApi();
						BattleData.ErrorData.Error err = new BattleData.ErrorData.Error();
						BattleData.ReciveData revive = GetSaveRecive();
						cmdMid = api.GetMid();
						switch (api.GetApi())
						{
							case ConnectConfig.ApiType.BATTLE_SUMMON_UNIT:
								{
									err = new BattleData.ErrorData.Error(BattleData.ErrorData.ERROR_TYPE.SUMMON);
									err.SetSummon(revive.summon);
									commond = new BattleData.ErrorData(cmdType, cmdMid, err);
								}
								break;
							case ConnectConfig.ApiType.BATTLE_ATTACK_UNIT:
								{
									err = new BattleData.ErrorData.Error(BattleData.ErrorData.ERROR_TYPE.ATTACK);
									err.SetAttack(revive.attack);
									commond = new BattleData.ErrorData(cmdType, cmdMid, err);
								}
								break;
							case ConnectConfig.ApiType.BATTLE_BOOST_UNIT:
								{
									err = new BattleData.ErrorData.Error(BattleData.ErrorData.ERROR_TYPE.BOOST);
									err.SetBoost(revive.boost);
									commond = new BattleData.ErrorData(cmdType, cmdMid, err);
								}
								break;
							case ConnectConfig.ApiType.BATTLE_SET_TRAP:
								{
									err = new BattleData.ErrorData.Error(BattleData.ErrorData.ERROR_TYPE.TRAP);
									err.SetTrap(revive.trap);
									commond = new BattleData.ErrorData(cmdType, cmdMid, err);
								}
								break;
							case ConnectConfig.ApiType.BATTLE_USE_SPELL:
								{
									err = new BattleData.ErrorData.Error(BattleData.ErrorData.ERROR_TYPE.SPELL);
									err.SetSpell(revive.spell);
									commond = new BattleData.ErrorData(cmdType, cmdMid, err);
								}
								break;
							case ConnectConfig.ApiType.BATTLE_USE_PON:
								{
									err = new BattleData.ErrorData.Error(BattleData.ErrorData.ERROR_TYPE.SOULBUSRT);
									commond = new BattleData.ErrorData(cmdType, cmdMid, err);
								}
								break;
							case ConnectConfig.ApiType.BATTLE_DISCONNECT:
								{
									err = new BattleData.ErrorData.Error(BattleData.ErrorData.ERROR_TYPE.DISCONNECT);
									int param = (((IDictionary)(json_[cmd])).Contains("param")) ? int.Parse(json_[cmd]["param"].ToString()) : 0;
									err.SetDisConnectType(param);
									commond = new BattleData.ErrorData(cmdType, cmdMid, err);
								}
								break;
							default:
								{
									err = new BattleData.ErrorData.Error(BattleData.ErrorData.ERROR_TYPE.MAX);
									commond = new BattleData.ErrorData(cmdType, cmdMid, err);
								}
								break;
						}
					}
					break;
				case COMMOND.SUMMON_UNIT_BOLT:                   //ボルトキャラ召喚
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						BattleData.CARDDATA data = new BattleData.CARDDATA();
						if (((IDictionary)(json_[cmd])).Contains("cd_data"))
						{
							msg = json_[cmd]["cd_data"].ToJson();
							TCGCommon.BattleDebugLog(msg);
							JsonData tcd = JsonMapper.ToObject(msg);
							data = SetCardData(tcd, data);
							if (!GetCardDataF(data.GetId()))
							{
								AddDetialData(data.GetId());
								AddCardData(data.GetId(), data);
								AddTexData(data.GetMID());
								AddVoiceData(data.GetId());
							}
							else
							{
								SetDetialList(data.GetId(), null, true);
								SetCardData(data.GetId(), data);
							}
						}
						long id = (((IDictionary)(json_[cmd])).Contains("cdid")) ? long.Parse(json_[cmd]["cdid"].ToString()) : data.GetId();
						int pos = int.Parse(json_[cmd]["pos"].ToString());
						int outHand = (((IDictionary)(json_[cmd])).Contains("oh")) ? int.Parse(json_[cmd]["oh"].ToString()) : 0;
						long evoId = long.Parse(json_[cmd]["efid"].ToString());
						int summonAtk = int.Parse(json_[cmd]["atk"].ToString());
						int summonAtkSt = (((IDictionary)(json_[cmd])).Contains("atk_st")) ? int.Parse(json_[cmd]["atk_st"].ToString()) : 0;
						int fieldCnt = (((IDictionary)(json_[cmd])).Contains("fld")) ? json_[cmd]["fld"].Count : 0;
						long[] field = (fieldCnt == 0) ? new long[0] : new long[fieldCnt];
						for (int i = 0; i < field.Length; i++)
						{
							long f = long.Parse(json_[cmd]["fld"][i].ToString());
							field[i] = f;
						}
						long rose = (((IDictionary)(json_[cmd])).Contains("bs_cdid")) ? long.Parse(json_[cmd]["bs_cdid"].ToString()) : 0;
						int extSkill = (((IDictionary)(json_[cmd])).Contains("ext_skill")) ? int.Parse(json_[cmd]["ext_skill"].ToString()) : 00;

						BattleData.SummonData.Summon SU = new BattleData.SummonData.Summon(id, pos, outHand, evoId, summonAtk, summonAtkSt, field, rose, extSkill);

						commond = new BattleData.SummonData(cmdType, cmdMid, SU);
					}
					break;
				case COMMOND.MEMORY_SET:                     //メモリー設置
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int size = int.Parse(json_[cmd]["mem_cur"].ToString());
						int max = int.Parse(json_[cmd]["mem_max"].ToString());
						BattleData.MemoryData.Memory memory = new BattleData.MemoryData.Memory(max, size, 0, 0);

						commond = new BattleData.MemoryData(cmdType, cmdMid, memory);
					}
					break;
				case COMMOND.DUST_HAND:                     //大ｺﾏﾝﾄﾞ時　手札の色を削除
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long drawId = (((IDictionary)(json_[cmd])).Contains("dr_cdid")) ? long.Parse(json_[cmd]["dr_cdid"].ToString()) : 0;
						long evoId = (((IDictionary)(json_[cmd])).Contains("efid")) ? long.Parse(json_[cmd]["efid"].ToString()) : 0;
						BattleData.DustData.Dust DS = new BattleData.DustData.Dust(drawId, evoId);
						commond = new BattleData.DustData(cmdType, cmdMid, DS);
					}
					break;
				case COMMOND.SET_TRIGGER:
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long triggerCardId = (((IDictionary)(json_[cmd])).Contains("cdid")) ? long.Parse(json_[cmd]["cdid"].ToString()) : 0;
						int triggerSkill = (((IDictionary)(json_[cmd])).Contains("trg")) ? int.Parse(json_[cmd]["trg"].ToString()) : 0;
						BattleData.SkillData.Skill SK = new BattleData.SkillData.Skill(triggerCardId, 0, triggerSkill);

						commond = new BattleData.SkillData(cmdType, cmdMid, SK);
					}
					break;
				case COMMOND.USE_ABILITY:
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long cdid = long.Parse(json_[cmd]["cdid"].ToString());
						long sid = long.Parse(json_[cmd]["sid"].ToString());
						int sel = int.Parse(json_[cmd]["sel"].ToString());
						int oh = int.Parse(json_[cmd]["oh"].ToString());
						long efId = long.Parse(json_[cmd]["efid"].ToString());
						long sefId = long.Parse(json_[cmd]["s_efid"].ToString());

						BattleData.SpellData.Spell SP = new BattleData.SpellData.Spell(cdid, sid, sel, oh, efId, sefId);

						commond = new BattleData.SpellData(cmdType, cmdMid, SP);

					}
					break;
				case COMMOND.ABILITY_CHARGE:                //アビリティーチャージ
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int count = json_[cmd]["unit"].Count;
						int[] num = new int[count];
						long[] id = new long[count];
						for (int i = 0; i < count; i++)
						{
							int n = int.Parse(json_[cmd]["unit"][i]["ability_count"].ToString());
							long d = long.Parse(json_[cmd]["unit"][i]["cdid"].ToString());

							num[i] = n;
							id[i] = d;
						}
						BattleData.AbilityChargeData.AbilityCharge ATK = new BattleData.AbilityChargeData.AbilityCharge(num, id);

						commond = new BattleData.AbilityChargeData(cmdType, cmdMid, ATK);
					}
					break;
				case COMMOND.SELECT_CARD_START:             //破壊者　確認
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						if (((IDictionary)(json_[cmd])).Contains("select_text"))
						{
							uiControl.SetSelectCardText(json_[cmd]["select_text"].ToString());
						}
						long[] drwId = new long[0];
						long[] dstId = new long[0];
						if (((IDictionary)(json_[cmd])).Contains("cd_data"))
						{
							msg = json_[cmd]["cd_data"].ToJson();
							TCGCommon.BattleDebugLog(msg);
							int cardpack = json_[cmd]["cd_data"].Count;
							drwId = new long[cardpack];
							for (int c = 0; c < cardpack; c++)
							{
								BattleData.CARDDATA data = new BattleData.CARDDATA();
								JsonData tcd = json_[cmd]["cd_data"][c];
								data = SetCardData(tcd, data);
								AddDetialData(data.GetId());
								AddCardData(data.GetId(), data);
								AddTexData(data.GetMID());
								AddVoiceData(data.GetId());
								drwId[c] = data.GetId();
							}
						}
						else
						{
							int handCount = (((IDictionary)(json_[cmd])).Contains("hnd_cdid")) ? json_[cmd]["hnd_cdid"].Count : 0;
							drwId = new long[handCount];
							for (int i = 0; i < drwId.Length; i++)
							{
								drwId[i] = int.Parse(json_[cmd]["hnd_cdid"][i].ToString());
							}
						}
						BattleData.DrawData.Draw draw = new BattleData.DrawData.Draw(drwId, dstId);

						commond = new BattleData.DrawData(cmdType, cmdMid, draw);
					}
					break;
				case COMMOND.SELECT_CARD:                //破壊者　確認
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						long[] drwId = new long[0];
						long[] dstId = new long[0];
						int handCount = (((IDictionary)(json_[cmd])).Contains("hnd_cdid")) ? json_[cmd]["hnd_cdid"].Count : 0;
						drwId = new long[handCount];
						for (int i = 0; i < drwId.Length; i++)
						{
							drwId[i] = int.Parse(json_[cmd]["hnd_cdid"][i].ToString());
						}
						int dstCount = (((IDictionary)(json_[cmd])).Contains("dst_cdid")) ? json_[cmd]["dst_cdid"].Count : 0;
						dstId = new long[dstCount];
						for (int i = 0; i < dstId.Length; i++)
						{
							dstId[i] = int.Parse(json_[cmd]["dst_cdid"][i].ToString());
						}

						BattleData.DrawData.Draw draw = new BattleData.DrawData.Draw(drwId, dstId);

						commondList[0] = new BattleData.DrawData(cmdType, cmdMid, draw);
						
						commondList[0].SetApiData(GetSaveApi());
						commondList[0].SetReciveData(GetSaveRecive());

						uiControl.SwitchCor(COMMOND.SELECT_CARD);

					}
					break;
				case COMMOND.NOT_USE_CARD:
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int state = 0;
						long param = 0;
						if (((IDictionary)(json_[cmd])).Contains("state"))
						{
							state = int.Parse(json_[cmd]["state"].ToString());
						}
						if (((IDictionary)(json_[cmd])).Contains("param"))
						{
							param = long.Parse(json_[cmd]["param"].ToString());
						}

						BattleData.SpellData.Spell SP = new BattleData.SpellData.Spell(0, param, state, 0, 0, 0);

						commond = new BattleData.SpellData(cmdType, cmdMid, SP);
					}
					break;
				case COMMOND.SPELL_COUNT:
					{
						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);
						int spellCount = 0;
						if (((IDictionary)(json_[cmd])).Contains("count"))
						{
							spellCount = int.Parse(json_[cmd]["count"].ToString());
						}

						BattleData.SpellData.Spell SP = new BattleData.SpellData.Spell(0, 0, spellCount, 0, 0, 0);

						commond = new BattleData.SpellData(cmdType, cmdMid, SP);
					}
					break;
				case COMMOND.VOICE:
					{

						string msg = json_[cmd].ToJson();
						TCGCommon.BattleDebugLog("CMDTYPE::" + cmdType.ToString() + msg);

						long cdid = long.Parse(json_[cmd]["cdid"].ToString());
						int state = int.Parse(json_[cmd]["state"].ToString());

						var voice = new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.MAX, cdid);
						voice.SetVoice((DownLoadManager.VOICE)state); //Voice型でキャストしているのでこのままで大丈夫
						commond = new BattleData.VoiceData(cmdType, cmdMid, voice);
					}
					break;

				default:
					{
#if UNITY_EDITOR
						TCGCommon.BattleDebugLog("ＡＰＩエラーを検出しました ＩＮＶＡＬＩＤ cmdType = <" + cmdType + ">");
#endif
						commond = null;
					}
					break;
			}
			if (commond != null)
			{
				commond.SetApiData(GetSaveApi());
				commond.SetReciveData(GetSaveRecive());
				commond.SetLastF((cmd + 1) >= jsonCount);
				AddCommondList(commond);
			}
		}
	}
}

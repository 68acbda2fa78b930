/*
 * Builds battle card data from a LitJson card record and drives the head of the pending command
 * list. SetCardData parses each field into a local, defaults the optional ones to zero or empty,
 * then copies them into the given CARDDATA through its setters and returns the same instance.
 * StartCommond and EndCommond both work on entry 0 of the command list. Start logs that entry and
 * hands its command to uiControl. End logs it, notifies uiControl, and then deletes it.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public partial class ConnectControl : AppBaseControl
{
    /// <summary>
    /// Receives the command start and end notifications below; as a serialized field it is assigned
    /// in the Unity inspector.
    /// </summary>
    [SerializeField] UIControl uiControl;

    // ------< カード内容の設定 >------
    private BattleData.CARDDATA SetCardData(LitJson.JsonData card_, BattleData.CARDDATA cData)
    {
        long cdid = long.Parse(card_["cdid"].ToString());
        long mid = long.Parse(card_["cdmid"].ToString());
        string name = card_["name"].ToString();
        // Missing comments become empty strings rather than null.
        string comment = card_.Contains("comment") ? card_["comment"].ToString() : string.Empty;
        string comment2 = card_.Contains("comment2") ? card_["comment2"].ToString() : string.Empty;
        long rare = long.Parse(card_["rare_id"].ToString());
        long type = long.Parse(card_["type_id"].ToString());
        long country = long.Parse(card_["country_id"].ToString());
        long kind = long.Parse(card_["kind_id"].ToString());
        long subject = long.Parse(card_["subject_id"].ToString());

        // Optional stat fields default to 0 when their key is absent.
        int cost = card_.Contains("cost") ? int.Parse(card_["cost"].ToString()) : 0;
        int cost_b = card_.Contains("cost_b") ? int.Parse(card_["cost_b"].ToString()) : 0;
        int cost_up = card_.Contains("cost_up") ? int.Parse(card_["cost_up"].ToString()) : 0;
        int cost_dw = card_.Contains("cost_dw") ? int.Parse(card_["cost_dw"].ToString()) : 0;
        // The bonus is the net of up minus down. For example, cost_up 3 and cost_dw 1 give 2, and
        // a larger down value makes it negative.
        int cost_o = cost_up - cost_dw;
        int cost_ms = card_.Contains("cost_ms") ? int.Parse(card_["cost_ms"].ToString()) : 0;

        int power = card_.Contains("power") ? int.Parse(card_["power"].ToString()) : 0;
        int power_b = card_.Contains("power_b") ? int.Parse(card_["power_b"].ToString()) : 0;
        int power_up = card_.Contains("power_up") ? int.Parse(card_["power_up"].ToString()) : 0;
        int power_dw = card_.Contains("power_dw") ? int.Parse(card_["power_dw"].ToString()) : 0;
        int power_o = power_up - power_dw;
        int power_ms = card_.Contains("power_ms") ? int.Parse(card_["power_ms"].ToString()) : 0;

        int hp = card_.Contains("hp") ? int.Parse(card_["hp"].ToString()) : 0;
        int hp_b = card_.Contains("hp_b") ? int.Parse(card_["hp_b"].ToString()) : 0;
        int hp_up = card_.Contains("hp_up") ? int.Parse(card_["hp_up"].ToString()) : 0;
        int hp_dw = card_.Contains("hp_dw") ? int.Parse(card_["hp_dw"].ToString()) : 0;
        int hp_o = hp_up - hp_dw;
        int hp_ms = card_.Contains("hp_ms") ? int.Parse(card_["hp_ms"].ToString()) : 0;

        int target = card_.Contains("target") ? int.Parse(card_["target"].ToString()) : 0;
        int target2 = card_.Contains("target2") ? int.Parse(card_["target2"].ToString()) : 0;
        int target3 = card_.Contains("target3") ? int.Parse(card_["target3"].ToString()) : 0;

        int us_flag = int.Parse(card_["us_flag"].ToString());

        int keyword_list_count = card_["keyword_ids"].Count;
        // The array length always equals the JSON array length, so an empty JSON array yields a
        // zero-length array, never null.
        long[] keyword_ids = (keyword_list_count == 0) ? new long[0] : new long[keyword_list_count];
        for (int j = 0; j < keyword_ids.Length; j++)
        {
            keyword_ids[j] = long.Parse(card_["keyword_ids"][j].ToString());
        }

        int voice_count = card_["voice"].Count;
        int[] voices = (voice_count == 0) ? new int[0] : new int[voice_count];
        for (int j = 0; j < voices.Length; j++)
        {
            voices[j] = int.Parse(card_["voice"][j].ToString());
        }
        // ext_skill is stored as the trigger bit and trg_type as the hand trigger id.
        int trigger_bit = card_.Contains("ext_skill") ? int.Parse(card_["ext_skill"].ToString()) : 0;
        int hand_trigger_id = card_.Contains("trg_type") ? int.Parse(card_["trg_type"].ToString()) : 0;
        bool cdata_token_txt_flag = card_.Contains("token_txt");
        // Stays a zero-length array unless token_txt is present and non-null, in which case it
        // holds exactly that one string.
        string[] token_text = new string[] { };
        if (cdata_token_txt_flag)
        {
            if (card_["token_txt"] != null)
            {
                int token_count = 1;
                token_text = new string[token_count];
                token_text[0] = card_["token_txt"].ToString();
            }
        }
        // Cause ids default to 0 when absent.
        long cause_mid = card_.Contains("cause_mid") ? long.Parse(card_["cause_mid"].ToString()) : 0;
        long cause_cdid = card_.Contains("cause_cdid") ? long.Parse(card_["cause_cdid"].ToString()) : 0;

        cData.SetCDID(cdid);
        cData.SetMID(mid);
        cData.SetNAME(name);
        cData.SetCOMMENT(comment, comment2);
        cData.SetRARE_ID(rare);
        cData.SetTYPE_ID(type);
        cData.SetCOUNTRY_ID(country);
        cData.SetKIND_ID(kind);
        cData.SetSUBJECT_ID(subject);

        // Each of cost, power and hp gets four values: now, base, net bonus and master.
        cData.SetNow(BattleData.STATUS_UPDATE.COST, cost);
        cData.SetBase(BattleData.STATUS_UPDATE.COST, cost_b);
        cData.SetBonus(BattleData.STATUS_UPDATE.COST, cost_o);
        cData.SetMaster(BattleData.STATUS_UPDATE.COST, cost_ms);

        cData.SetNow(BattleData.STATUS_UPDATE.POWER, power);
        cData.SetBase(BattleData.STATUS_UPDATE.POWER, power_b);
        cData.SetBonus(BattleData.STATUS_UPDATE.POWER, power_o);
        cData.SetMaster(BattleData.STATUS_UPDATE.POWER, power_ms);

        cData.SetNow(BattleData.STATUS_UPDATE.HP, hp);
        cData.SetBase(BattleData.STATUS_UPDATE.HP, hp_b);
        cData.SetBonus(BattleData.STATUS_UPDATE.HP, hp_o);
        cData.SetMaster(BattleData.STATUS_UPDATE.HP, hp_ms);

        cData.SetKeywordIds(keyword_ids);
        cData.SetTarget(target, target2, target3);
        cData.SetUsFlag(us_flag);
        cData.SetVoice(voices);
        cData.SetTriggerBit(trigger_bit);
        cData.SetHandTriggerId(hand_trigger_id);
        cData.SetTokenText(token_text);
        cData.SetCauseMid(cause_mid);
        cData.SetCauseCdid(cause_cdid);

        //NPCヒーロースキル用のパラメータ取得
        if (card_.Contains("is_ability"))
        {
            cData.is_ability = bool.Parse(card_["is_ability"].ToString());
            //ヒーロースキルの場合のみ取る
            if (cData.is_ability)
            {
                // The five ability fields are required only when is_ability is true; otherwise
                // they are left untouched on cData.
                cData.ability_id = int.Parse(card_["ability_id"].ToString());
                cData.ability_cost = int.Parse(card_["ability_cost"].ToString());
                cData.ability_kind = long.Parse(card_["ability_kind"].ToString());
                cData.ability_target = int.Parse(card_["ability_target"].ToString());
                cData.ability_count = int.Parse(card_["ability_count"].ToString());
            }
        }

        return cData;
    }

    /// <summary>
    /// There is no count check here, so a command must already be at index 0 before this is called.
    /// </summary>
    private void StartCommond()
    {
        ConnectControl.COMMOND startCommond = GetCommondList(0).GetCommond();
        string userId = GetCommondList(0).GetUSERID().ToString();
        TCGCommon.BattleDebugLog("StartCommond::" + startCommond.ToString() + "\nUSER::" + userId + "\nTIME::" + Time.realtimeSinceStartup.ToString());
        // The head entry's command decides which routine uiControl switches to.
        uiControl.SwitchCor(startCommond);
    }

    private void EndCommond()
    {
        // With an empty list nothing is logged, notified or deleted.
        if (GetCommondCount() != 0)
        {
            ConnectControl.COMMOND endCommond = GetCommondList(0).GetCommond();
            string userId = GetCommondList(0).GetUSERID().ToString();
            TCGCommon.BattleDebugLog("EndCommond::" + endCommond.ToString() + "\nUSER::" + userId + "\nTIME::" + Time.realtimeSinceStartup.ToString());
            uiControl.EndCommond();
            // The last flag is read before the entry is deleted, so EndApi follows EndCommond only
            // for an entry marked last.
            if (GetCommondList(0).GetLastF())
            {
                uiControl.EndApi();
            }
            // The entry is deleted only after every uiControl notification for it has been made.
            DeleteCommondList(0);
        }
    }
}

/*
 * Turns the send-message commands issued by the Utage engine during a story into scene actions.
 * OnDoCommand dispatches on the command name. Stage commands parse their text arguments into an
 * anchor, id, country, pose, face or time, then call the StoryAdvControl instance through its
 * static self field. Other commands change page, fill a scenario parameter, play sound or set a
 * story flag. OnWait clears the wait flag for every command, so none holds the scenario, and page
 * changes run in a coroutine that waits for the load transition to end.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;
using static TCGCommon;
using Utage;

/// <summary>
/// 宴のメッセージ受信
/// </summary>
public class UtageResieveMessage : MonoBehaviour
{
    /// <summary>
    /// 初期設定受け渡し
    /// </summary>
    [SerializeField]
    private AdvEngine engine;

    #region ナビキャラ関連
    /// <summary>
    /// ナビキャラトランスフォーム
    /// </summary>
    [SerializeField]
    private Transform NaviPosition;

    /// <summary>
    /// ナビキャラクターコントローラー
    /// </summary>
    private NaviCharacterController NaviCharacterController;
    #endregion

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {
    }

    /// <summary>
    /// コマンド受信
    /// </summary>
    private void OnDoCommand(AdvCommandSendMessage command)
    {
        // Names are matched exactly and case-sensitively; an unknown name is only logged.
        switch (command.Name)
        {
            //--- 立ち絵ルート関連
            case "HideAnchor":
                // HideAnchor destroys the anchor's children rather than deactivating them.
                this.HideAnchor(command);
                break;
            case "FadeOutAnchor":
                this.FadeOutAnchor(command);
                break;
            case "FadeInAnchor":
                this.FadeInAnchor(command);
                break;
            case "MoveAnchor":
                this.MoveAnchor(command);
                break;
            case "ShowNaviChara":
                this.ShowNaviChara(command);
                break;
            case "ShowChara":
                this.ShowChara(command);
                break;
            //--- シーン遷移の呼び出し
            case "TransitionToBattle":
                this.TransitionToBattle();
                break;
            case "TransitionToStoryTop":
                this.TransitionToStoryTop();
                break;
            case "TransitionToToBeContinued":
                this.TransitionToToBeContinued();
                break;
            // Writes the player's name into the scenario parameter named by Arg2.
            case "GetPlayerName":
                this.GetPlayerName(command);
                break;
            //--- 背景の変更
            case "ChangeBG":
                this.ChangeBG(command);
                break;
            //--- ボイス再生
            case "PlayVoice":
                // PlayVoice and PlayNaviVoice end in the same sound call.
                this.PlayVoice(command);
                break;
            //--- ボイス再生
            case "PlayNaviVoice":
                this.PlayNaviVoice(command);
                break;
            //--- SE再生
            case "PlaySE":
                this.PlaySE(command);
                break;
            //--- BGM再生
            case "PlayBGM":
                this.PlayBGM(command);
                break;
            //--- Bパートフラグセット
            case "SetExistBPart":
                this.SetExistBPart();
                break;
            default:
                Debug.Log("Unknown Message:" + command.Name);
                break;
        }
    }

    /// <summary>
    /// プレイヤー名を取得して代入する
    /// </summary>
    /// <param name="command">Command.</param>
    private void GetPlayerName(AdvCommandSendMessage command){
        var playerName = this.LoadPlayerName();

        // A false result is logged as the name not being found; nothing else changes.
        if (!this.engine.Param.TrySetParameter(command.Arg2, playerName))
        {
            Debug.LogError(command.Arg2 + "is not found");
        }
    }

    /// <summary>
    /// プレイヤー名を取得する
    /// </summary>
    /// <returns>The player name.</returns>
    public string LoadPlayerName()
    {
        // Reads the name from the current user data held by UserDataManager.
        return UserDataManager.Instance.GetUserData().userName;
    }

    /// <summary>
    /// 待機
    /// </summary>
    private void OnWait(AdvCommandSendMessage command)
    {
        switch (command.Name)
        {
            default:
                // Every name reaches default, so IsWait is always cleared and no command makes the
                // engine wait.
                command.IsWait = false;
                break;
        }
    }

    /// <summary>
    /// argをアンカーに変更する
    /// </summary>
    private StoryAdvControl.Anchor ParseAnchor(string arg)
    {
        // Matches the enum names by exact string; any other text, including null, falls through.
        for (var a = StoryAdvControl.Anchor.Left; a < StoryAdvControl.Anchor.Max; ++a)
        {
            if (a.ToString() == arg)
            {
                return a;
            }
        }
        // An unmatched argument yields Max, which the callers here pass on to StoryAdvControl.
        return StoryAdvControl.Anchor.Max;
    }

    /// <summary>
    /// argをカードIDに変更する
    /// </summary>
    private long ParseCardId(string arg)
    {
        // The header may be found anywhere, but the number is always read from character 4 on:
        // Card12 gives 12, while xCard12 or a non-numeric tail makes long.Parse throw.
        var header = "Card";
        if (arg.IndexOf(header) < 0)
        {
            return 0;
        }
        return long.Parse(arg.Substring(header.Length));
    }

    /// <summary>
    /// argをNPCIDに変更する
    /// </summary>
    private long ParseNpcId(string arg)
    {
        // npc7 gives 7; text without npc gives 0, which ShowChara reads as not an NPC.
        var header = "npc";
        if (arg.IndexOf(header) < 0)
        {
            return 0;
        }
        return long.Parse(arg.Substring(header.Length));
    }

    /// <summary>
    /// argをナビキャラ国に変更する
    /// </summary>
    private COUNTRY ParseNaviCharaCountry(string arg)
    {
        // Any name not listed gives NONE, which both callers treat as clearing the anchor.
        switch (arg)
        {
            case "SHINO":
                return COUNTRY.LAPIS;
            case "MEIYO":
                return COUNTRY.TAOSIN;
            case "ANILA":
                return COUNTRY.SHEDO;
            case "WHITE":
                return COUNTRY.MAGNA;
            case "ISABELLA":
                return COUNTRY.UNION;
            default:
                return COUNTRY.NONE;
        }
    }

    /// <summary>
    ///  argをナビキャラポーズIDに変更する
    /// </summary>
    private AppConfig.NAVI_POSE_TYPE ParseNaviPoseType(string arg)
    {
        // Unknown pose names fall back to BODY_A.
        for (var a = AppConfig.NAVI_POSE_TYPE.BODY_A; a < AppConfig.NAVI_POSE_TYPE.MAX; ++a)
        {
            if (a.ToString() == arg)
            {
                return a;
            }
        }
        return AppConfig.NAVI_POSE_TYPE.BODY_A;
    }

    /// <summary>
    /// argをナビキャラのフェイスIDに変更する
    /// </summary>
    private AppConfig.NAVI_FACE_TYPE ParseNaviFaceType(string arg)
    {
        for (var a = AppConfig.NAVI_FACE_TYPE.NORMAL_A; a < AppConfig.NAVI_FACE_TYPE.MAX; ++a)
        {
            if (a.ToString() == arg)
            {
                return a;
            }
        }
        // Unknown face names fall back to NORMAL_B, not NORMAL_A where the loop starts.
        return AppConfig.NAVI_FACE_TYPE.NORMAL_B;
    }

    /// <summary>
    /// argをIsOpenEyeに変更する
    /// </summary>
    private bool ParseIsOpenEye(string arg){
        // Only "0" closes the eyes; "1", empty, null or any other text leaves them open.
        if (arg == "0"){
            return false;
        }else if (arg == "1"){
            return true;
        }
        return true;
    }

    /// <summary>
    /// 立ち絵アンカーの子供を非表示にする
    /// </summary>
    private void HideAnchor(AdvCommandSendMessage command){
        // Commands arriving while no StoryAdvControl is registered are dropped.
        if (StoryAdvControl.self == null){
            return;
        }

        var anchor = this.ParseAnchor(command.Arg2);

        StoryAdvControl.self.RemoveAllChildrenByAnchor(anchor);
    }

    /// <summary>
    /// アンカーのフェードアウト
    /// </summary>
    /// <param name="command">Command.</param>
    private void FadeOutAnchor(AdvCommandSendMessage command){
        if (StoryAdvControl.self == null){
            return;
        }

        var anchor = this.ParseAnchor(command.Arg2);

        var fadeTime = 0f;
        try{
            // float.Parse uses the current culture; a bad or missing Arg3 is logged and fadeTime
            // stays 0.
            fadeTime = float.Parse(command.Arg3);
        }catch (Exception e){
            Debug.LogWarning("FadeOutAnchor parse error: " + e);
        }

        StoryAdvControl.self.FadeOutAnchor(anchor, fadeTime);
    }

    /// <summary>
    /// アンカーをフェードインさせる
    /// </summary>
    /// <param name="command">Command.</param>
    private void FadeInAnchor(AdvCommandSendMessage command){
        if (StoryAdvControl.self == null){
            return;
        }

        var anchor = this.ParseAnchor(command.Arg2);

        var fadeTime = 0f;
        try{
            fadeTime = float.Parse(command.Arg3);
        }catch (Exception e){
            Debug.LogWarning("FadeInAnchor parse error: " + e);
        }

        StoryAdvControl.self.FadeInAnchor(anchor, fadeTime);
    }

    /// <summary>
    /// アンカーを移動させる
    /// </summary>
    /// <param name="command">Command.</param>
    private void MoveAnchor(AdvCommandSendMessage command){
        if (StoryAdvControl.self == null){
            return;
        }

        var anchor = this.ParseAnchor(command.Arg2);

        var moveTime = 0f;
        var x = 0f;
        var y = 0f;
        var rotZ = 0f;
        try{
            // The four values share one try, so a failure keeps those parsed before it and leaves
            // the rest 0: with a bad Arg5, moveTime and x are set while y and rotZ stay 0.
            moveTime = float.Parse(command.Arg3);
            x = float.Parse(command.Arg4);
            y = float.Parse(command.Arg5);
            rotZ = float.Parse(command.Arg6);
        }catch (Exception e){
            Debug.LogWarning("MoveAnchor parse error: " + e);
        }

        StoryAdvControl.self.MoveAnchor(anchor, moveTime, x, y, rotZ);
    }

    /// <summary>
    /// フェードイン
    /// </summary>
    private void FadeIn()
    {
        // iTween calls SetValue by name on this object on each update with the value moving from 0
        // to 1 over one second.
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0f, "to", 1f, "time", 1f, "onupdate", "SetValue"));
    }

    /// <summary>
    /// フェードアウト
    /// </summary>
    private void FadeOut()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 1f, "to", 0f, "time", 1f, "onupdate", "SetValue"));
    }

    /// <summary>
    /// アルファの設定
    /// </summary>
    /// <param name="alpha">Alpha.</param>
    private void SetValue(float alpha)
    {
        // Needs an Image on this same object; the colour is black with the given alpha.
        this.gameObject.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, alpha);
    }

    /// <summary>
    /// ナビキャラを表示する
    /// </summary>
    private void ShowNaviChara(AdvCommandSendMessage command){
        if (StoryAdvControl.self == null){
            return;
        }

        var anchor = this.ParseAnchor(command.Arg2);
        var country = this.ParseNaviCharaCountry(command.Arg3);

        // ナビキャラを表示しない場合
        if (country == COUNTRY.NONE)
        {
            // NONE clears the anchor and returns before pose and face are read.
            StoryAdvControl.self.RemoveAllChildrenByAnchor(anchor);
            return;
        }

        var naviPoseType = this.ParseNaviPoseType(command.Arg4);
        var naviFaceType = this.ParseNaviFaceType(command.Arg5);

        // Alpha and position are reset before the swap, so a character shown after a fade or move
        // starts visible at the base position; eye state is not read here, so the default open
        // eyes apply.
        StoryAdvControl.self.ResetAnchorAlpha(anchor);
        StoryAdvControl.self.ResetAnchorPos(anchor);
        StoryAdvControl.self.RemoveAllChildrenByAnchor(anchor);
        StoryAdvControl.self.AddNaviCharaToAnchor(anchor, country, naviPoseType, naviFaceType);
    }

    /// <summary>
    /// キャラを表示する
    /// </summary>
    /// <param name="command">Command.</param>
    private void ShowChara(AdvCommandSendMessage command){
        if (StoryAdvControl.self == null){
            return;
        }

        var anchor = this.ParseAnchor(command.Arg2);
        // Arg3 is tried as NPC id, then card id, then country: npc3 places an NPC, Card40 a card
        // character, a listed navi name a navi character, and anything else only clears the
        // anchor.
        var npcId = this.ParseNpcId(command.Arg3);
        var cardId = this.ParseCardId(command.Arg3);
        var country = this.ParseNaviCharaCountry(command.Arg3);

        if (0 < npcId){
            StoryAdvControl.self.ResetAnchorAlpha(anchor);
            StoryAdvControl.self.ResetAnchorPos(anchor);
            StoryAdvControl.self.RemoveAllChildrenByAnchor(anchor);
            StoryAdvControl.self.AddNpcToAnchor(anchor, npcId);
        }else if (0 < cardId){
            StoryAdvControl.self.ResetAnchorAlpha(anchor);
            StoryAdvControl.self.ResetAnchorPos(anchor);
            StoryAdvControl.self.RemoveAllChildrenByAnchor(anchor);
            StoryAdvControl.self.AddCardCharaToAnchor(anchor, cardId);
        }else if (country != COUNTRY.NONE){
            var posId = this.ParseNaviPoseType(command.Arg4);
            var faceId = this.ParseNaviFaceType(command.Arg5);
            var isOpenEye = this.ParseIsOpenEye(command.Arg6);
            StoryAdvControl.self.ResetAnchorAlpha(anchor);
            StoryAdvControl.self.ResetAnchorPos(anchor);
            StoryAdvControl.self.RemoveAllChildrenByAnchor(anchor);
            StoryAdvControl.self.AddNaviCharaToAnchor(anchor, country, posId, faceId, isOpenEye);
        }else{
            StoryAdvControl.self.RemoveAllChildrenByAnchor(anchor);
        }
    }

    /// <summary>
    /// バトルへの画面遷移
    /// </summary>
    private void TransitionToBattle()
    {
        // バトル設定モードを設定
        UserConfig.SetBattleSettingMode(2);

        // バトル準備画面へ
        StartCoroutine(this.EndWaitLoadPage(PageManager.Pages.BattleSetting, 1f));
    }

    /// <summary>
    /// ストーリートップへの画面遷移
    /// </summary>
    private void TransitionToStoryTop()
    {
        // 画面遷移
        StoryGlobal.NextPage = MainStoryControl.Page.SelectChapter;
        // The next story page is set before the coroutine starts, so it is in place when the page
        // loads.
        StartCoroutine(this.EndWaitLoadPage(PageManager.Pages.StoryTop, 1f));
    }

    /// <summary>
    /// LoadTransition.IsLoadTransitionが解除されるまで待って、遷移を開始する
    /// </summary>
    private IEnumerator EndWaitLoadPage(PageManager.Pages page, float fadeTime = 0.2f)
    {
        // 仕様上待つ必要があるためWait
        while (LoadTransition.IsLoadTransition)
        {
            // Rechecks once per frame until the transition flag clears; every caller here passes a
            // fade of 1 rather than the 0.2 default.
            yield return null;
        }
        PageManager.LoadPage(page, fadeTime);
    }

    /// <summary>
    /// 続くページへの遷移
    /// </summary>
    private void TransitionToToBeContinued()
    {
        // Sets the same next story page as TransitionToStoryTop, then loads the to-be-continued
        // page instead.
        StoryGlobal.NextPage = MainStoryControl.Page.SelectChapter;
        StartCoroutine(this.EndWaitLoadPage(PageManager.Pages.StoryToBeContinued, 1f));
    }

    /// <summary>
    /// 背景を変更する
    /// </summary>
    /// <param name="command">Command.</param>
    private void ChangeBG(AdvCommandSendMessage command){
        try{
            // A non-numeric Arg2, or no registered StoryAdvControl, throws inside the try and is
            // only logged as a warning.
            var no = int.Parse(command.Arg2);
            StoryAdvControl.self.ChangeBG(no);
        }catch (Exception e){
            Debug.LogWarning("StoryAdv ... ChangeBG error: " + e.ToString());
        }
    }

    /// <summary>
    /// 再生するボイスを設定
    /// </summary>
    private void PlayVoice(AdvCommandSendMessage command)
    {
        // Uses the navi voice call, the same as PlayNaviVoice, with Arg2 as the name.
        SoundManager.Instance.PlayNaviVoice(command.Arg2, true);
    }

    /// <summary>
    /// 再生するナビキャラボイスを設定
    /// </summary>
    private void PlayNaviVoice(AdvCommandSendMessage command)
    {
        SoundManager.Instance.PlayNaviVoice(command.Arg2, true);
    }

    /// <summary>
    /// SEを設定
    /// </summary>
    private void PlaySE(AdvCommandSendMessage command)
    {
        // Arg2 is passed unchanged to SoundManager.
        SoundManager.Instance.PlaySE(command.Arg2);
    }

    /// <summary>
    /// BGMを任意変更
    /// </summary>
    private void PlayBGM(AdvCommandSendMessage command)
    {
        // 引数が入っていれば
        // とりあえずプレイするbgmを格納
        var bgmDatas = new List<string>();
        // Arg2 to Arg6 are collected in order, skipping null or empty ones, so BGMs given in Arg2
        // and Arg4 produce a two-element array.
        if (!string.IsNullOrEmpty(command.Arg2))
        {
            bgmDatas.Add(command.Arg2);
        }
        if (!string.IsNullOrEmpty(command.Arg3))
        {
            bgmDatas.Add(command.Arg3);
        }
        if (!string.IsNullOrEmpty(command.Arg4))
        {
            bgmDatas.Add(command.Arg4);
        }
        if (!string.IsNullOrEmpty(command.Arg5))
        {
            bgmDatas.Add(command.Arg5);
        }
        if (!string.IsNullOrEmpty(command.Arg6))
        {
            bgmDatas.Add(command.Arg6);
        }
        // Called even when every argument is empty, with a zero-length array.
        SoundManager.Instance.PlayComboBGM(bgmDatas.ToArray());
    }

    /// <summary>
    /// Bパートあるかどうかのフラグをセットする
    /// </summary>
    private void SetExistBPart(){
        // The flag is only ever set to true here; nothing in this class clears it.
        StoryGlobal.isExistBPart = true;
    }
}

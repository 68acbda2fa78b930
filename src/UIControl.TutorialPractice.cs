/*
 * Runs a scripted practice battle as one Unity coroutine on the partial UIControl. Asset loading
 * comes first: the battle map, two BGM sets, sound effects, voice, game-start effects, tutorial
 * textures and both players' icons each go through the same DownLoadManager cycle of queue,
 * LoadStart, a per-frame GetLoadEnd poll, then fetch. Next, for the requested step, it seeds the
 * board with scripted draws, memory changes and summons. The method then loops once per frame,
 * reading ConnectControl's tutorial state and advancing a local subState_ counter inside that
 * state's case. A state change resets subState_ and the cached hand cards, and the loop ends when
 * the new state is one of four checkpoint states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BattleData;

public partial class UIControl : MonoBehaviour
{
/// <summary>
/// Coroutine body; every yield return null hands control back for one frame. step chooses the
/// opening board: 2, 3, 4 and 5 each seed their own draws and summons before the state loop, and
/// any other value seeds nothing. The method returns only after the state loop breaks, at which
/// point phaseCor is cleared.
/// </summary>
private IEnumerator TUTORIAL_02(int step)
{
DebugControl.AddDebugString("TUTORIAL_02(" + step + ")");

Init();

// Tutorial-side ConnectControl setup runs before any panel is switched or any download is queued.
ConnectControl.self.TutorialInit();

// The three panels are fetched once and reused by every loading stage and every state case below.
PnlTopUI topUI_ = GetPnlTopUI();
PnlCenterUI centerUI_ = GetPnlCenterUI();
PnlBottomUI bottomUI_ = GetPnlBottomUI();
// Each loading stage below is bracketed by ResetDic calls around its own Set…/LoadStart/Get…
// sequence. Do this for any new stage, so that a batch's queue never mixes with another stage's
// requests.
DownLoadManager.ResetDic();
// The top mask goes up before any download starts. It is released with TOP_MASK_END only after the
// map has been fetched and put on the camera.
SwitchUI(UI_STATE.TOP_MASK_START, ConnectControl.STATUS.MAX, null, Vector3.zero);
DebugControl.AddDebugString("LoadBattleMap start");
// Queues the map; LoadStart on the next line begins the batch, and GetLoadBattleMap must be called
// with the same id after the poll reports completion.
EffectControl.self.SetLoadBattleMap(TCGCommon.BATTLEBG_ID.MAX);
DownLoadManager.self.LoadStart();
SwitchUI(UI_STATE.ACCESS_IN, ConnectControl.STATUS.PLAYER);
SwitchUI(UI_STATE.ACCESS_IN, ConnectControl.STATUS.ENEMY);
centerUI_.SwitchUI(UI_STATE.CENTER_MASK_START, ConnectControl.STATUS.MAX);
// Polls once per frame with no timeout, so a map download that never finishes holds the coroutine
// here.
while (true)
{
bool isF_ = DownLoadManager.self.GetLoadEnd();
if (isF_ == true) break;
yield return null;
}
DebugControl.AddDebugString("LoadBattleMap done");
// The fetch is made only after GetLoadEnd returned true, so the requested resources are complete
// when read.
EffectControl.self.GetLoadBattleMap(TCGCommon.BATTLEBG_ID.MAX);
DownLoadManager.ResetDic();

EffectControl.self.SetCameraBattleMap(TCGCommon.BATTLEBG_ID.MAX);
EffectControl.self.DebugLoad();

// After the mask is told to close, the next loop waits for the TOP_MASK_UI flag to drop to false
// before the audio downloads begin.
SwitchUI(UI_STATE.TOP_MASK_END, ConnectControl.STATUS.MAX);
while (true)
{
bool isF_ = GetUI_F(UI_F.TOP_MASK_UI, ConnectControl.STATUS.MAX);
if (isF_ == false) break;
yield return null;
}

SetDebugName("TUTORIAL_02::BGM::LOADSTART");
DebugControl.AddDebugString("LoadBGM start");
DownLoadManager.ResetDic();
// The two BGM batches differ only in their last argument, 1 here and 2 below. They run one after
// the other, and each GetLoadBgm repeats exactly the arguments of its SetLoadBgm.
ConnectControl.self.SetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 1);
DownLoadManager.self.LoadStart();
while (true)
{
if (DownLoadManager.self.GetLoadEnd() == true) break;
yield return null;
}
ConnectControl.self.GetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 1);
DownLoadManager.ResetDic();
SetDebugName("TUTORIAL_02::BGM::LOADEND");
DebugControl.AddDebugString("LoadBGM done");

SetDebugName("TUTORIAL_02::BGM::UN_LOADSTART::WIN");
DebugControl.AddDebugString("LoadBGM2 start");
DownLoadManager.ResetDic();
ConnectControl.self.SetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 2);
DownLoadManager.self.LoadStart();
while (true)
{
if (DownLoadManager.self.GetLoadEnd() == true) break;
yield return null;
}
ConnectControl.self.GetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 2);
DownLoadManager.ResetDic();
// The mulligan sound starts only once the second BGM set has been fetched.
ConnectControl.self.StartSound(0, ConnectControl.SOUNDSTATE.MULLIGUN);
SetDebugName("TUTORIAL_02::BGM::UN_LOADEND::WIN");
DebugControl.AddDebugString("LoadBGM2 done");

SetDebugName("TUTORIAL_02::SE::LOADSTART");
DebugControl.AddDebugString("LoadSE start");
DownLoadManager.ResetDic();
// Sound effects are queued with the flag true here; the game-start effect loop below passes false
// for the same method.
ConnectControl.self.SetLoadSE(TCGCommon.EFFECT_ID.MAX, true);
DownLoadManager.self.LoadStart();
while (DownLoadManager.self.GetLoadEnd() == false) yield return null;
ConnectControl.self.GetLoadSE(TCGCommon.EFFECT_ID.MAX, true);
DownLoadManager.ResetDic();
SetDebugName("TUTORIAL_02::SE::LOADEND");
DebugControl.AddDebugString("LoadSE done");

SetDebugName("BEGIN::VOICE::LOADSTART");
DebugControl.AddDebugString("LoadVoice start");
DownLoadManager.ResetDic();
// Voice uses the same queue/start/poll/fetch cycle, with 0 and true as both the Set and Get
// arguments.
ConnectControl.self.SetLoadVoice(0, true);
DownLoadManager.self.LoadStart();
while (true)
{
if (DownLoadManager.self.GetLoadEnd() == true) break;
yield return null;
}
ConnectControl.self.GetLoadVoice(0, true);
DownLoadManager.ResetDic();
SetDebugName("BEGIN::VOICE::LOADEND");
DebugControl.AddDebugString("LoadVoice done");

DebugControl.AddDebugString("LoadEffect start");
// Each game-start effect id is queued twice, as an effect and as a sound effect, and one LoadStart
// covers the whole list. After the poll, the same list is walked in the same order to fetch both
// kinds. An empty list queues nothing and the loops do no work.
List<TCGCommon.EFFECT_ID> idList_ = TCGCommon.GetGameStartLoadEffect();
for (int i = 0; i < idList_.Count; i++)
{
TCGCommon.SetLoadEffect(idList_[i]);
ConnectControl.self.SetLoadSE(idList_[i], false);
}
DownLoadManager.self.LoadStart();
while (true)
{
if (DownLoadManager.self.GetLoadEnd() == true) break;
yield return null;
}
// Fetch order matches queue order: for each id, the effect is read first and then its sound.
for (int i = 0; i < idList_.Count; i++)
{
EffectControl.self.GetLoadEffect(idList_[i]);
ConnectControl.self.GetLoadSE(idList_[i], false);
}
DebugControl.AddDebugString("LoadEffect done");

SetDebugName("TUTORIAL_01::LOADTEX::LOADSTART");
DebugControl.AddDebugString("LoadTex start");
// Tutorial textures are queued, started and fetched as one batch, and ResetDic runs only after the
// fetch.
ConnectControl.self.SetLoadTutorial();
DownLoadManager.self.LoadStart();
while (DownLoadManager.self.GetLoadEnd() == false) yield return null;
ConnectControl.self.GetLoadTutorial();
DownLoadManager.ResetDic();
SetDebugName("TUTORIAL_02::LOADTEX::LOADEND");
DebugControl.AddDebugString("LoadTex done");

// The icon stage works on local copies of both players' PCDATA, which are written back to
// ConnectControl once the textures are attached.
DebugControl.AddDebugString("LoadIcon start");
{
//共通部分の取得
BattleData.PCDATA pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
BattleData.PCDATA eData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);
// In each of these three arrays, index 0 holds the player's value and index 1 the enemy's.
string[] avaterName_ = { pData_.GetString(BattleData.PCDATA.STRING.AVATER_NAME), eData_.GetString(BattleData.PCDATA.STRING.AVATER_NAME) };
string[] rankName_ = { pData_.GetString(BattleData.PCDATA.STRING.RANK_NAME), eData_.GetString(BattleData.PCDATA.STRING.RANK_NAME) };
string[] titleName_ = { pData_.GetString(BattleData.PCDATA.STRING.TITLE_NAME), eData_.GetString(BattleData.PCDATA.STRING.TITLE_NAME) };
Debug.Log("avaterName_[0]:" + avaterName_[0]);
Debug.Log("avaterName_[1]:" + avaterName_[1]);
// Both avatars are always queued at SIZE.MAX. The player's rank (SIZE.M) and title (SIZE.MAX) are
// always queued. The enemy's rank and title are queued only when the enemy's RANK_ID or TITLE is
// non-zero.
DownLoadManager.self.SetResource(avaterName_[0], DownLoadManager.ASSETTYPE.AVATAR, DownLoadManager.SIZE.MAX);
DownLoadManager.self.SetResource(avaterName_[1], DownLoadManager.ASSETTYPE.AVATAR, DownLoadManager.SIZE.MAX);
DownLoadManager.self.SetResource(rankName_[0], DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.M);
if (eData_.GetLong(BattleData.PCDATA.LONG.RANK_ID) != 0)
{
DownLoadManager.self.SetResource(rankName_[1], DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.M);
}
DownLoadManager.self.SetResource(titleName_[0], DownLoadManager.ASSETTYPE.DEGREE, DownLoadManager.SIZE.MAX);
if (eData_.GetInt(BattleData.PCDATA.INTGER.TITLE) != 0)
{
DownLoadManager.self.SetResource(titleName_[1], DownLoadManager.ASSETTYPE.DEGREE, DownLoadManager.SIZE.MAX);
}
DownLoadManager.self.LoadStart();
while (DownLoadManager.self.GetLoadEnd() == false) yield return null;

if (DownLoadManager.self.GetLoadEnd() == true)
{
//取得終わり
string[] texName_ = {
pData_.GetString(BattleData.PCDATA.STRING.AVATER_NAME), eData_.GetString(BattleData.PCDATA.STRING.AVATER_NAME),
pData_.GetString(BattleData.PCDATA.STRING.RANK_NAME), eData_.GetString(BattleData.PCDATA.STRING.RANK_NAME),
pData_.GetString(BattleData.PCDATA.STRING.TITLE_NAME), eData_.GetString(BattleData.PCDATA.STRING.TITLE_NAME)
};
// The index band picks the texture kind and asset type, and i % 2 picks the owner. For example, i
// = 3 falls in the i < 4 band, so it is a RANK at SIZE.M, and because it is odd it goes to eData_.
for (int i = 0; i < texName_.Length; i++)
{
Texture pTex_ = null;
BattleData.PCDATA.TEXTURE texType_ = BattleData.PCDATA.TEXTURE.AVATER;
DownLoadManager.ASSETTYPE assetType_ = DownLoadManager.ASSETTYPE.AVATAR;
DownLoadManager.SIZE assetSize_ = DownLoadManager.SIZE.MAX;
// The defaults set just above equal the avatar branch, so for indices 0 and 1 these assignments
// change nothing.
if (i < 2)
{
texType_ = BattleData.PCDATA.TEXTURE.AVATER;
assetType_ = DownLoadManager.ASSETTYPE.AVATAR;
assetSize_ = DownLoadManager.SIZE.MAX;
}
else if (i < 4)
{
texType_ = BattleData.PCDATA.TEXTURE.RANK;
assetType_ = DownLoadManager.ASSETTYPE.RANK;
assetSize_ = DownLoadManager.SIZE.M;
}
else if (i < 6)
{
texType_ = BattleData.PCDATA.TEXTURE.TITLE;
assetType_ = DownLoadManager.ASSETTYPE.DEGREE;
assetSize_ = DownLoadManager.SIZE.MAX;
}

// The asset type and size used here must match the ones used in SetResource above, or the lookup
// would ask for a different resource than the one downloaded.
pTex_ = DownLoadManager.self.GetTexture(texName_[i], assetType_, assetSize_);
if (i % 2 == 0)
{
pData_.SetTexture(texType_, pTex_);
}
else
{
eData_.SetTexture(texType_, pTex_);
}
}
// Stores the texture-bearing PCDATA back for both sides so later UI reads see the attached
// textures.
ConnectControl.self.SetPcData(ConnectControl.STATUS.PLAYER, pData_);
ConnectControl.self.SetPcData(ConnectControl.STATUS.ENEMY, eData_);
DownLoadManager.ResetDic();
DebugControl.AddDebugString("LoadIcon done");
}
}

// With all assets fetched, the access indicators for both sides and the centre and top masks are
// switched out.
SwitchUI(UI_STATE.ACCESS_OUT, ConnectControl.STATUS.PLAYER);
SwitchUI(UI_STATE.ACCESS_OUT, ConnectControl.STATUS.ENEMY);
centerUI_.SwitchUI(UI_STATE.CENTER_MASK_END, ConnectControl.STATUS.MAX);
SwitchUI(UI_STATE.TOP_MASK_END, ConnectControl.STATUS.MAX);


// The centre panel is initialised and framed, and the bottom panel framed, before any cards are
// dealt.
centerUI_.SwitchUI(UI_STATE.INIT, ConnectControl.STATUS.MAX);
centerUI_.SwitchUI(UI_STATE.FRAME_INIT, ConnectControl.STATUS.MAX);
bottomUI_.SwitchUI(UI_STATE.FRAME_INIT, ConnectControl.STATUS.MAX);

// Per-state scratch. The hand and field slots hold the cards a case looked up in its first
// subState_ pass, for use in later passes. The reset at the bottom of the loop clears conditionF_
// and both hand arrays, but not the field arrays; each field-using case overwrites those itself in
// subState_ 0.
bool[] conditionF_ = new bool[3];
int subState_ = 0;
BattleHandCard[] user_HandCard = new BattleHandCard[2];
BattleHandCard[] enemy_HandCard = new BattleHandCard[2];
BattleFieldCard[] user_FieldCard = new BattleFieldCard[2];
BattleFieldCard[] enemy_FieldCard = new BattleFieldCard[2];
// The main BGM starts before the board is seeded; the mulligan sound was started earlier.
ConnectControl.self.StartSound(0, ConnectControl.SOUNDSTATE.MAIN);

// Step 2: the player draws cards 1 and 14 and the enemy draws 10. The player charges then gains 2
// memory, and the enemy charges then gains 1. Each side then summons its first card at position 0,
// with the last argument 0.
if (step == 2)
{
//1人目　プレイヤーhand:[1]カードを引く,[14:超炎熱]カードを引く
//2人目　エネミーsip:[10]カードを引く,
//プレイヤーに1人目ユニットを召喚
//エネミーに2人目ユニットを召喚

long[] player_cdid_ = new long[] { 1, 14 };
long[] enemyCdid_ = new long[] { 10 };
ConnectControl.self.TutorialDraw(true, player_cdid_);
ConnectControl.self.TutorialDraw(false, enemyCdid_);

// In step 2 the charge comes before the add for both sides; steps 3–5 send the add first.
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, true);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, true, 2);

ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, false);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, false, 1);

ConnectControl.self.TutorialSummon(true, 1, 0, 0);
ConnectControl.self.TutorialSummon(false, 10, 0, 0);
}
// Step 3: the player draws 5, 16 and 17 and the enemy draws 9 and 15. The player gets 6 memory and
// the enemy 5, each followed by a charge. The player summons 5, 16 and 17 and the enemy summons 9;
// the enemy's card 15 is then set as a trap rather than summoned.
if (step == 3)
{
//1人目　プレイヤーhand:[5]カードを引く,[16]カードを引く,[17]カードを引く
//2人目　エネミーsip:[9]カードを引く,[15]カードを引く
//プレイヤーに1人目ユニットを召喚
//プレイヤーに2人目ユニットを召喚
//プレイヤーに3人目ユニットを召喚
//エネミーに4人目ユニットを召喚
//エネミーにブラウザ設置

long[] player_cdid_ = new long[] { 5, 16, 17 };
long[] enemyCdid_ = new long[] { 9, 15 };
ConnectControl.self.TutorialDraw(true, player_cdid_);
ConnectControl.self.TutorialDraw(false, enemyCdid_);

ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, true, 6);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, true);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, false, 5);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, false);

ConnectControl.self.TutorialSummon(true, 5, 0, 0);
// An extra player charge sits between the first and second summons, ahead of the overheat part of
// this step.
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, true);//オーバーヒート用
ConnectControl.self.TutorialSummon(true, 16, 0, 0); ;
ConnectControl.self.TutorialSummon(true, 17, 0, 0); ;
ConnectControl.self.TutorialSummon(false, 9, 0, 0); ;
ConnectControl.self.TutorialSetTrap(false, 15);
}
// Step 4: both sides draw and receive memory, but only the enemy summons (card 9), so the player's
// cards 5 and 19 stay in hand.
if (step == 4)
{
//1人目　プレイヤーhand:[5]カードを引く,[19]カードを引く
//2人目　エネミーsip:[9]カードを引く,
//エネミーにユニットを召喚

long[] player_cdid_ = new long[] { 5, 19 };
long[] enemyCdid_ = new long[] { 9 };
ConnectControl.self.TutorialDraw(true, player_cdid_);
ConnectControl.self.TutorialDraw(false, enemyCdid_);

ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, true, 3);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, true);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, false, 5);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, false);

ConnectControl.self.TutorialSummon(false, 9, 0, 0); ;
}
// Step 5 seeds three player summons (1, 2, 8) and one enemy summon (18). It then makes the same
// ChangeNowMID/ChangeErrorMID calls the player main-end states make, and plays the player's
// PON_ADD animation.
if (step == 5)
{
//1人目　プレイヤーhand:[1]カードを引く,[2]カードを引く,[8]カードを引く
//2人目　エネミーsip:[18]カードを引く,
//プレイヤーに1人目ユニットを召喚
//プレイヤーに2人目ユニットを召喚
//プレイヤーに3人目ユニットを召喚
//エネミーに4人目ユニットを召喚

long[] player_cdid_ = new long[] { 1, 2, 8 };
long[] enemyCdid_ = new long[] { 18 };
ConnectControl.self.TutorialDraw(true, player_cdid_);
ConnectControl.self.TutorialDraw(false, enemyCdid_);

ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, true, 5);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, true);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, false, 5);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, false);

ConnectControl.self.TutorialSummon(true, 1, 0, 0);
ConnectControl.self.TutorialSummon(true, 2, 0, 0);
ConnectControl.self.TutorialSummon(true, 8, 0, 0);
ConnectControl.self.TutorialSummon(false, 18, 0, 0); ;

ConnectControl.self.ChangeNowMID();
ConnectControl.self.ChangeErrorMID();
centerUI_.SwitchUI(UI_STATE.PON_ADD, ConnectControl.STATUS.PLAYER);
}


PnlBattleNaviWindow.NAVITEXT _preNaviText = PnlBattleNaviWindow.NAVITEXT.MAX;

// Main state loop, one pass per frame. Each pass reads the state once into state_. The case for
// that state then either acts or waits on subState_, and the reset checks at the bottom compare
// state_ against a fresh read.
while (true)
{
TCGCommon.TUTORIAL_STATE state_ = ConnectControl.self.GetTutorialState();
// Reads the state a second time just for the debug label.
SetDebugName("TUTORIAL_02::START::STATE::" + ConnectControl.self.GetTutorialState().ToString());
DebugControl.AddDebugString("state_:" + state_ + ", subState_:" + subState_);
switch (state_)
{
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT:
{
// This case, and several below, call SwitchNaviCor with NAVITEXT.MAX on every pass before their
// own subState_ switch.
topUI_.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.MAX);
switch (subState_)
{
case 0:
subState_ = 1;
SwitchUI(UI_STATE.OVERHEAT_IN, ConnectControl.STATUS.MAX);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
break;
case 1:
BattleData.PCDATA pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
// The arrow is refreshed every frame until the player's OVER_HEAT_USE counter equals exactly 3.
// Only then does the case charge player memory, call SwitchTutorial and move to subState_ 2. In
// subState_ 2 this case does nothing further.
if (pData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE) == 3)
{
subState_ = 2;
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, true);
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.CENTER, ConnectControl.STATUS.MAX);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_02_COINTOSS:
{
switch (subState_)
{
case 0:
subState_ = 1;
// Starts the coin-toss coroutine on the top panel; subState_ 1 waits for its GetCorEnd.
topUI_.SwitchCor(PnlTopUI.Top_UI.COINTOSS);
break;

case 1:
if (topUI_.GetCorEnd() == true)
{
subState_ = 2;
// Once the toss ends, the battle-order banner comes in, the centre mask is released and the
// tutorial is moved on.
ConnectControl.self.SwitchTutorial();
topUI_.SwitchUI(UI_STATE.BATTLEORDER_IN, ConnectControl.STATUS.MAX);
centerUI_.SwitchUI(UI_STATE.CENTER_MASK_END, ConnectControl.STATUS.MAX);
UpdateFrame(UI.CENTER, ConnectControl.STATUS.MAX);
}
break;

}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_04_DRAW_FIRST:
{
switch (subState_)
{
case 0:
subState_ = 1;
// Collision is set to the mulligan base type before the mulligan UI and caution dialog open.
CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_MULLIGUN);
SwitchUI(UI_STATE.MULLIGUN_START, ConnectControl.STATUS.MAX);
SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.MULLIGUN_SELECT_NOW);

{
// The mulligan hands are fixed: the player gets cards 1, 3 and 5 and the enemy gets 15, 14, 13 and
// 12.
long[] player_cdid_ = new long[] { 1, 3, 5 };
long[] enemyCdid_ = new long[] { 15, 14, 13, 12 };
ConnectControl.self.TutorialDraw(true, player_cdid_);
ConnectControl.self.TutorialDraw(false, enemyCdid_);
}
break;

case 1:
// The pattern used throughout this loop: advance only when both UIControl's own coroutine
// (GetCorEnd) and ConnectControl's debug coroutine report finished.
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 2;
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.CENTER, ConnectControl.STATUS.MAX);
}
break;

}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_06_MULIIGUNOK:
{
switch (subState_)
{
case 0:
subState_ = 1;
centerUI_.SwitchSendCor(UIControl.SEND_STATE.MULLIGUN);
// Both sides send empty return lists, so the scripted mulligan keeps every drawn card.
ConnectControl.self.TutorialMulligun(true, new long[0], new long[0]);
ConnectControl.self.TutorialMulligun(false, new long[0], new long[0]);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
break;

case 1:
// Needs the UI coroutine, the centre panel's send coroutine and the debug coroutine all finished
// before closing the mulligan.
if (GetCorEnd() == true && centerUI_.GetSendCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 2;
SwitchUI(UI_STATE.MULLIGUN_PLAYER_END, ConnectControl.STATUS.MAX);
SetUI_F(true, UI_F.HAND, ConnectControl.STATUS.MAX);
SwitchUI(UI_STATE.HANDCARD_OUT, ConnectControl.STATUS.MAX);
topUI_.SwitchUI(UI_STATE.BATTLEORDER_OUT, ConnectControl.STATUS.MAX);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.MULLIGUN_SELECT_OK);
// These timed yields pause the whole coroutine inside the switch. The sequence of player end,
// enemy end, dialog out and mulligan end takes 1.0 + 0.5 + 1.0 = 2.5 seconds before the next pass.
yield return new WaitForSeconds(1.0f);
SwitchUI(UI_STATE.MULLIGUN_ENEMY_END, ConnectControl.STATUS.MAX);
SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.MULLIGUN_SELECT_END);
yield return new WaitForSeconds(0.5f);
SwitchUI(UI_STATE.MULLIGUN_END, ConnectControl.STATUS.MAX);
yield return new WaitForSeconds(1.0f);


subState_ = 2;

}
break;

case 2:
// Adds one pon to the player and six to the enemy, waits 1 second, plays both PON_ADD animations,
// and waits a further 0.5 seconds before restarting the main BGM.
ConnectControl.self.TutorialPonAdd(true);
ConnectControl.self.TutorialPonAdd(false);
ConnectControl.self.TutorialPonAdd(false);
ConnectControl.self.TutorialPonAdd(false);

ConnectControl.self.TutorialPonAdd(false);
ConnectControl.self.TutorialPonAdd(false);
ConnectControl.self.TutorialPonAdd(false);

yield return new WaitForSeconds(1.0f);
centerUI_.SwitchUI(UI_STATE.PON_ADD, ConnectControl.STATUS.PLAYER);
centerUI_.SwitchUI(UI_STATE.PON_ADD, ConnectControl.STATUS.ENEMY);
yield return new WaitForSeconds(0.5f);
subState_ = 3;
ConnectControl.self.StartSound(0, ConnectControl.SOUNDSTATE.MAIN);

break;

case 3:
// Stays in subState_ 3 and calls SwitchTutorial on every pass where the top coroutine reports
// finished, until the state read at the loop bottom differs.
if (topUI_.GetCorEnd() == true)
{
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.CENTER, ConnectControl.STATUS.MAX);
}
break;

}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_18_SPELL:
{
switch (subState_)
{
case 0:
{
int status_ = (int)ConnectControl.STATUS.PLAYER;
// Looks for card 14 in USE_NOW first and falls back to card 3 in SELECT_NOW. The enemy target is
// field card 110, and both must be found before moving to subState_ 1.
user_HandCard[0] = centerUI_.GetCommondCard(status_, 14, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
user_HandCard[0] = user_HandCard[0] == null ? centerUI_.GetCommondCard(status_, 3, BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW) : user_HandCard[0];
}
enemy_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.ENEMY, 110);
if (user_HandCard[0] != null && enemy_FieldCard[0] != null)
{
subState_ = 1;
}
break;
case 1:
{
int status_ = (int)ConnectControl.STATUS.PLAYER;
user_HandCard[0] = user_HandCard[0] == null ? centerUI_.GetCommondCard(status_, 14, BattleData.BATTLECARDDATA.USESTATE.USE_NOW) : user_HandCard[0];
}
// A missing hand card is treated as USE_NOT. CONNECT_WAIT means the player has committed the
// spell, so the arrow is hidden. SELECT_NOW points the arrow at the enemy target, and USE_NOT
// points it back at the hand card.
BattleData.BATTLECARDDATA.USESTATE state_01_ = user_HandCard[0] != null ? user_HandCard[0].GetUseState() : BattleData.BATTLECARDDATA.USESTATE.USE_NOT;
if (state_01_ == BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)
{
subState_ = 2;
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
}
else if (state_01_ == BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW && enemy_FieldCard[0] != null)
{
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, enemy_FieldCard[0].GetCdid(), ConnectControl.STATUS.ENEMY);
}
else if (state_01_ == BattleData.BATTLECARDDATA.USESTATE.USE_NOT && user_HandCard[0] != null)
{
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, user_HandCard[0].GetCdid(), ConnectControl.STATUS.PLAYER);
}
break;
case 2:
BattleData.BATTLECARDDATA.USESTATE state_02_ = user_HandCard[0] != null ? user_HandCard[0].GetUseState() : BattleData.BATTLECARDDATA.USESTATE.USE_NOT;
subState_ = 3;
// Uses slot 0's id when that card is in CONNECT_WAIT, otherwise slot 1's. The scripted spell then
// hits enemy field card 0 for a fixed 2 damage.
long cdid_16_ = state_02_ == BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT ? user_HandCard[0].GetCdid() : user_HandCard[1].GetCdid();
ConnectControl.self.TutorialUseSpell(true, cdid_16_, enemy_FieldCard[0].GetCdid());
ConnectControl.self.TutorialDamage(true, enemy_FieldCard[0].GetCdid(), cdid_16_, 2 );
break;
case 3:
// subState_ stays 3 here, so SwitchTutorial and UpdateFrame repeat on each finished pass until the
// state changes.
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
subState_ = 3;
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__53_MAIN_ATTACK:
{
topUI_.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.MAX);
switch (subState_)
{
case 0:
// Player field card 8 is the defender and enemy card 118 the attacker; only the attacker's
// presence is checked before the attack is sent.
user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 8);
enemy_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.ENEMY, 118);
if (enemy_FieldCard[0] != null)
{
subState_ = 1;

ConnectControl.self.TutorialAttack(false, enemy_FieldCard[0].GetCdid(), user_FieldCard[0].GetCdid());
// The damage dealt to the player's card equals the attacking enemy card's current POWER at the
// moment of the call.
ConnectControl.self.TutorialDamage(false, user_FieldCard[0].GetCdid(), enemy_FieldCard[0].GetCdid(), enemy_FieldCard[0].GetCardData().GetNow(BattleData.STATUS_UPDATE.POWER));
}
break;
case 1:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
// EndApi runs before the tutorial is switched on, once the attack effects have finished.
EndApi();
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__54_SPELL:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__55_SPELL:
{
switch (subState_)
{
case 0:
{
int status_ = (int)ConnectControl.STATUS.ENEMY;
// The two spell states share one flow and differ only in the enemy card looked up: 112 for state
// 54 and 113 for state 55.
switch (state_)
{
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__54_SPELL: enemy_HandCard[0] = centerUI_.GetCommondCard(status_, 112, BattleData.BATTLECARDDATA.USESTATE.USE_NOW); break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__55_SPELL: enemy_HandCard[0] = centerUI_.GetCommondCard(status_, 113, BattleData.BATTLECARDDATA.USESTATE.USE_NOW); break;
}
}
if (enemy_HandCard[0] != null)
{
subState_ = 1;
}
break;
case 1:
subState_ = 2;
// The enemy spell is sent with 0 as its target id.
ConnectControl.self.TutorialUseSpell(false, enemy_HandCard[0].GetCdid(), 0);
break;
case 2:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
// After the spell's effects finish, the enemy receives a memory add with arguments 0 and 2.
// subState_ 3 then waits for that effect, holds 0.5 seconds and switches the tutorial.
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, false, 0, 2);
subState_ = 3;
}
break;
case 3:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
yield return new WaitForSeconds(0.5f);
ConnectControl.self.SwitchTutorial();
subState_ = 4;
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__39_SET_TRAP:
{
switch (subState_)
{
case 0:
subState_ = 1;
// Re-sets the enemy's card 15 as a trap through the same call used by the step-3 seed.
ConnectControl.self.TutorialSetTrap(false, 15);
break;
case 1:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 2;
ConnectControl.self.SwitchTutorial();
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_61_REBOOT:
{
switch (subState_)
{
case 0:
subState_ = 1;
// Starts the REBOOT_ON send on the top panel. When it completes, REBOOT_END is sent, the player
// draws card 8 and the arrow is hidden.
topUI_.SwitchSendCor(UIControl.TOP_STATE.REBOOT_ON);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
break;
case 1:
if (topUI_.GetSendCorEnd() == true)
{
subState_ = 2;
topUI_.SwitchSendCor(UIControl.TOP_STATE.REBOOT_END);
ConnectControl.self.TutorialDraw(true, new long[] { 8 });
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
}
break;
case 2:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.CENTER, ConnectControl.STATUS.MAX);
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_64_SOULBURST:
{
topUI_.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.MAX);
switch (subState_)
{
case 0:
subState_ = 1;
break;
case 1:
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
// The arrow is refreshed each frame until the soul-burst dialog flag turns true.
if (GetUI_F(UI_F.SOULBURST_DIALOG_UI, ConnectControl.STATUS.MAX) == true)
{
subState_ = 2;
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
}
break;
case 2:
subState_ = 3;
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_65_SOULBURST:
{
topUI_.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.MAX);
switch (subState_)
{
case 0:
subState_ = 1;
break;
case 1:
BattleData.PCDATA pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
// The player's PON_COUNT_USE integer is read as a SPECIALSTATE, and the burst is applied only once
// it equals SELECT_WAS.
BattleData.PCDATA.SPECIALSTATE sState_ = (BattleData.PCDATA.SPECIALSTATE)(pData_.GetInt(BattleData.PCDATA.INTGER.PON_COUNT_USE));
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
if (sState_ == BattleData.PCDATA.SPECIALSTATE.SELECT_WAS)
{
// Each target has a fallback. If card 1 is not on the field the first target becomes card 2; if
// card 2 is missing the second becomes card 4. With card 1 absent and card 2 present, both buffs
// land on card 2.
BattleFieldCard fieldCard_01_ = pnlBottomUI.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 1);
if (fieldCard_01_ == null) fieldCard_01_ = pnlBottomUI.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 2);
BattleFieldCard fieldCard_02_ = pnlBottomUI.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 2);
if (fieldCard_02_ == null) fieldCard_02_ = pnlBottomUI.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 4);

subState_ = 2;
ConnectControl.self.TutorialSoulBurst(true);
// Both targets get the same status add: a zero first array, {2, 0, 2} for the second and third,
// and 1 as the last argument.
ConnectControl.self.TutorialStatusADD(true, fieldCard_01_.GetCdid(), new int[] { 0, 0, 0 }, new int[] { 2, 0, 2 }, new int[] { 2, 0, 2 }, 1);
ConnectControl.self.TutorialStatusADD(true, fieldCard_02_.GetCdid(), new int[] { 0, 0, 0 }, new int[] { 2, 0, 2 }, new int[] { 2, 0, 2 }, 1);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
SetUI_F(false, UI_F.SOULBURST_DIALOG_UI, ConnectControl.STATUS.MAX);
topUI_.SwitchUI(UI_STATE.SOULBURST_DIALOG_OUT, ConnectControl.STATUS.MAX);
}
break;
case 2:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 3;
SwitchUI(UI_STATE.SOULBURST_DIALOG_OUT, ConnectControl.STATUS.MAX);
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_63_BOOST:
{
switch (subState_)
{
case 0:
// Boost needs hand card 8 in USE_NOW and a field target, card 3 or else card 4. Both must be found
// before subState_ 1.
user_HandCard[0] = pnlCenterUI.GetCommondCard((int)ConnectControl.STATUS.PLAYER, 8, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
user_FieldCard[0] = pnlBottomUI.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 3);
if (user_FieldCard[0] == null) user_FieldCard[0] = pnlBottomUI.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 4);
if (user_HandCard[0] != null && user_FieldCard[0] != null)
{
subState_ = 1;
}
break;
case 1:
BattleData.BATTLECARDDATA.USESTATE state_01_ = user_HandCard[0] != null ? user_HandCard[0].GetUseState() : BattleData.BATTLECARDDATA.USESTATE.USE_NOT;
BattleData.BATTLECARDDATA.USESTATE state_02_ = user_HandCard[1] != null ? user_HandCard[1].GetUseState() : BattleData.BATTLECARDDATA.USESTATE.USE_NOT;
long cdid_boost_Main_ = 0;
long sid_boost_Main_ = 0;
if (state_01_ == BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)
{
cdid_boost_Main_ = user_HandCard[0].GetCdid();
}
// A non-zero id means hand card 8 reached CONNECT_WAIT. After 0.5 seconds the boost, the boot
// trigger, two status adds (+1 without a source, +3 with card 8 as source) and a GUARDIAN keyword
// of 1 are sent to the field target.
if (cdid_boost_Main_ != 0)
{
yield return new WaitForSeconds(0.5f);
subState_ = 2;
sid_boost_Main_ = user_FieldCard[0].GetCdid();
ConnectControl.self.TutorialBoost(true, cdid_boost_Main_, sid_boost_Main_);
ConnectControl.self.TutorialBootTrigger(true, sid_boost_Main_);
ConnectControl.self.TutorialStatusADD(true, sid_boost_Main_, new int[] { 0, 0, 0 }, new int[] { 1, 0, 1 }, new int[] { 1, 0, 1 }, 0);
ConnectControl.self.TutorialStatusADD(true, sid_boost_Main_, new int[] { 0, 0, 0 }, new int[] { 3, 0, 3 }, new int[] { 3, 0, 3 }, 1, cdid_boost_Main_);
ConnectControl.self.TutorialKeyADD(true, sid_boost_Main_, TCGCommon.CARDKEYWORD.GUARDIAN, 1, cdid_boost_Main_);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
}
else if (state_01_ == BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW)
{
sid_boost_Main_ = user_FieldCard[0].GetCdid();
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, sid_boost_Main_, ConnectControl.STATUS.PLAYER);
}
else if (state_01_ == BattleData.BATTLECARDDATA.USESTATE.USE_NOT)
{
// With the card back at USE_NOT, the arrow points at slot 0's card, or slot 1's when slot 0 is
// empty.
cdid_boost_Main_ = user_HandCard[0] == null ? user_HandCard[1].GetCdid() : user_HandCard[0].GetCdid();
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, cdid_boost_Main_, ConnectControl.STATUS.PLAYER);
}
break;
case 2:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 3;
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_03_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_END:
{
switch (subState_)
{
// All four end states share this case: the tutorial is ended, switched and the frame updated once,
// with subState_ moving to 1.
case 0:
subState_ = 1;
ConnectControl.self.TutorialEnd();
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_09_MAIN_SUMMON://1人目　プレイヤーhand[6]から召喚
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_34_MAIN_SUMMON://1人目4体　プレイヤーhand[20]から召喚
case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_21_MAIN_SUMMON:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_17_MAIN_SUMMON:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_47_MAIN_SUMMON:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_48_MAIN_SUMMON:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_49_MAIN_SUMMON:
{
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_34_MAIN_SUMMON) topUI_.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.MAX);
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_21_MAIN_SUMMON) topUI_.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.MAX);
switch (subState_)
{
case 0:
{
subState_ = 1;
int status_ = (int)ConnectControl.STATUS.PLAYER;
// Each summon state fixes which hand cards may be summoned. One-card states clear slot 1, and the
// two-card states accept either of the pair, for example cards 6 or 7 for state 47.
switch (state_)
{
case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_09_MAIN_SUMMON:
user_HandCard[0] = centerUI_.GetCommondCard(status_, 6, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
user_HandCard[1] = null;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_17_MAIN_SUMMON:
user_HandCard[0] = centerUI_.GetCommondCard(status_, 3, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
user_HandCard[1] = centerUI_.GetCommondCard(status_, 4, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_34_MAIN_SUMMON:
user_HandCard[0] = centerUI_.GetCommondCard(status_, 20, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
user_HandCard[1] = null;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_47_MAIN_SUMMON:
user_HandCard[0] = centerUI_.GetCommondCard(status_, 6, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
user_HandCard[1] = centerUI_.GetCommondCard(status_, 7, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_48_MAIN_SUMMON:
user_HandCard[0] = centerUI_.GetCommondCard(status_, 3, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
user_HandCard[1] = centerUI_.GetCommondCard(status_, 4, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_49_MAIN_SUMMON:
user_HandCard[0] = centerUI_.GetCommondCard(status_, 1, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
user_HandCard[1] = centerUI_.GetCommondCard(status_, 2, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_21_MAIN_SUMMON:
user_HandCard[0] = centerUI_.GetCommondCard(status_, 5, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
user_HandCard[1] = null;
break;
}
}
break;
case 1:
{
BattleData.BATTLECARDDATA.USESTATE state_01_ = user_HandCard[0] != null ? user_HandCard[0].GetUseState() : BattleData.BATTLECARDDATA.USESTATE.USE_NOT;
BattleData.BATTLECARDDATA.USESTATE state_02_ = user_HandCard[1] != null ? user_HandCard[1].GetUseState() : BattleData.BATTLECARDDATA.USESTATE.USE_NOT;
long cdid_attack_Main_ = 0;
// Slot 1 is checked second, so if both cards are in CONNECT_WAIT the summon uses slot 1's id.
if (state_01_ == BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)
{
cdid_attack_Main_ = user_HandCard[0].GetCdid();
}
if (state_02_ == BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)
{
cdid_attack_Main_ = user_HandCard[1].GetCdid();
}
if (cdid_attack_Main_ != 0)
{
// The summon flag is raised before the 0.5-second wait, and the summon is sent after it.
ConnectControl.self.SetTutorial_SummonF(true);
yield return new WaitForSeconds(0.5f);
subState_ = 2;
GameObject obj_summon_02_ = user_HandCard[0] != null ? user_HandCard[0].gameObject : user_HandCard[1].gameObject;
int pos_summon_02_ = 0;
int oh = 0;
// Only state 21 passes 1 as the last TutorialSummon argument; the Japanese comment marks it as the
// overheat case. The position is always 0.
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_21_MAIN_SUMMON)//オーバーヒートするとき
{
oh = 1;
}
ConnectControl.self.TutorialSummon(true, cdid_attack_Main_, pos_summon_02_,oh);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
}
else if (state_01_ == BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW || state_02_ == BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW)
{
// While either card is being selected the arrow is hidden. Otherwise, with a card at USE_NOT, the
// arrow points to slot 0's card, or to slot 1's when slot 0 is empty.
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
}
else if (state_01_ == BattleData.BATTLECARDDATA.USESTATE.USE_NOT || state_02_ == BattleData.BATTLECARDDATA.USESTATE.USE_NOT)
{
cdid_attack_Main_ = user_HandCard[0] == null ? user_HandCard[1].GetCdid() : user_HandCard[0].GetCdid();
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, cdid_attack_Main_, ConnectControl.STATUS.PLAYER);
}
}
break;
case 2:
// For state 21 the overheat UI and effect are closed before the tutorial moves on.
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_21_MAIN_SUMMON)
{
centerUI_.SwitchUI(UI_STATE.OVERHEAT_OUT, ConnectControl.STATUS.MAX);

centerUI_.OhEffectOut();
}
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_21_MAIN_ATTACK:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_44_MAIN_ATTACK://1人目　プレイヤーphy[5]から[9]に攻撃
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_66_MAIN_ATTACK:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_68_MAIN_ATTACK:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_32_MAIN_ATTACK:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_67_MAIN_ATTACK:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_31_MAIN_ATTACK:
{
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_32_MAIN_ATTACK)
{
topUI_.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.MAX);
}
switch (subState_)
{
case 0:
subState_ = 1;
// Picks the attacker and target per state, with fallbacks when the first card id is not on the
// field. A null enemy slot means the attack targets the opponent directly, which the Japanese
// comments call the face.
switch (state_)
{
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_21_MAIN_ATTACK:
user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 1);
if (user_FieldCard[0] == null) user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 2);
enemy_FieldCard[0] = null;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_31_MAIN_ATTACK:
user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 1);
if (user_FieldCard[0] == null) user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 2);
enemy_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.ENEMY, 106);
if (enemy_FieldCard[0] == null) enemy_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.ENEMY, 107);
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_32_MAIN_ATTACK:
user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 1);
enemy_FieldCard[0] = null;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_44_MAIN_ATTACK:
user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 5);
enemy_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.ENEMY, 109);
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_66_MAIN_ATTACK://プレイヤーphy[16]から[9]に攻撃
user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 16);
if (user_FieldCard[0] == null) user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 2);
enemy_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.ENEMY, 109);
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_67_MAIN_ATTACK://プレイヤーphy[2]から顔に攻撃
user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 2);
enemy_FieldCard[0] = null;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_68_MAIN_ATTACK://プレイヤーphy[17]から顔に攻撃
user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 17);
if (user_FieldCard[0] == null) user_FieldCard[0] = bottomUI_.GetCommondCard_Field((int)ConnectControl.STATUS.PLAYER, 7);
enemy_FieldCard[0] = null;
break;
}
break;
case 1:
// A missing target becomes id 0, which the attack and damage calls below receive in its place.
long enemy_Cdid_ = enemy_FieldCard[0] == null ? 0 : enemy_FieldCard[0].GetCdid();
// The attack is sent only once the attacker's GetAtk() returns 0; until then the arrow guides the
// player. State 44 goes through the trap sequence in subStates 2–3, and every other state skips
// straight to damage in subState_ 4.
if (user_FieldCard[0].GetAtk() == 0)
{
switch (state_)
{
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_44_MAIN_ATTACK:
subState_ = 2;
break;
default:
subState_ = 4;
break;
}
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
ConnectControl.self.TutorialAttack(true, user_FieldCard[0].GetCdid(), enemy_Cdid_);
}
else
{
// While the attacker is pressed the arrow moves to the target; otherwise it stays on the attacker.
if (user_FieldCard[0].GetIsPush() == true)
{
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, enemy_Cdid_, ConnectControl.STATUS.ENEMY);
}
else
{
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, user_FieldCard[0].GetCdid(), ConnectControl.STATUS.PLAYER);
}
}
break;
case 2:
ConnectControl.self.TutorialBootTrap(false, 15);//エネミーの[15]番が発動
// The enemy's trap 15 fires, then enemy card 9 gets {2, 0, 2} in the second array with 2 as the
// count and 15 as the source.
ConnectControl.self.TutorialStatusADD(false, 9, new int[] { 0, 0, 0 }, new int[] { 2, 0, 2 }, new int[] { 0, 0, 0 }, 2, 15);
subState_ = 3;
break;
case 3:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 4;
}
break;
case 4:
long enemyCdid_ = enemy_FieldCard[0] == null ? 0 : enemy_FieldCard[0].GetCdid();
subState_ = 5;
// The target (or id 0 with no target) takes damage equal to the attacker's current POWER. Return
// damage equal to the target's POWER is sent only when a real target exists.
ConnectControl.self.TutorialDamage(true, enemyCdid_, user_FieldCard[0].GetCdid(), user_FieldCard[0].GetCardData().GetNow(BattleData.STATUS_UPDATE.POWER));
if (enemyCdid_ != 0)
{
ConnectControl.self.TutorialDamage(false, user_FieldCard[0].GetCdid(), enemy_FieldCard[0].GetCdid(), enemy_FieldCard[0].GetCardData().GetNow(BattleData.STATUS_UPDATE.POWER));
}
break;
case 5:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 6;
EndApi();
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__12_MAIN_SUMMON:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__24_MAIN_SUMMON:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__38_MAIN_SUMMON:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__56_MAIN_SUMMON:
{
switch (subState_)
{
case 0:
subState_ = 1;
// Enemy summons per state: 12 → card 10, 24 → 6, 38 → 9, 56 → 11. userF_ stays false, so every
// summon here is on the enemy side.
long cdid_summon_End_ = 0;
bool userF_ = false;
switch (state_)
{
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__12_MAIN_SUMMON:
cdid_summon_End_ = 10;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__24_MAIN_SUMMON:
cdid_summon_End_ = 6;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__38_MAIN_SUMMON:
cdid_summon_End_ = 9;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__56_MAIN_SUMMON:
cdid_summon_End_ = 11;
break;
}
ConnectControl.self.TutorialSummon(userF_, cdid_summon_End_, 0, 0);

break;
case 1:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 2;
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_07_DRAW:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_27_DRAW:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_42_DRAW:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__11_DRAW:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_15_DRAW:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__23_DRAW:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__36_DRAW:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__51_DRAW:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_59_DRAW:
{
switch (subState_)
{
case 0:
// fld_Cdid_ is passed to TutorialAttackCharge as two zero ids. userF_ selects the side, and memF_
// adds 1 memory after the draw. For example, PLAYER_07 charges the player, draws card 6 and adds 1
// memory, while ENEMY__36 draws card 9 for the enemy with no add.
long[] cdid_draw_End_ = new long[1];
long[] fld_Cdid_ = new long[2];
bool userF_ = false;
bool memF_ = false;
switch (state_)
{
//自分側
case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_07_DRAW:
cdid_draw_End_[0] = 6;
userF_ = true;
memF_ = true;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_15_DRAW:
cdid_draw_End_[0] = 14;
userF_ = true;
memF_ = true;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_27_DRAW:
cdid_draw_End_[0] = 20;
userF_ = true;
memF_ = true;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_42_DRAW:
cdid_draw_End_[0] = 4;
userF_ = true;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_59_DRAW:
cdid_draw_End_[0] = 7;
userF_ = true;
break;

//敵側
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__11_DRAW:
cdid_draw_End_[0] = 10;
memF_ = true;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__23_DRAW:
cdid_draw_End_[0] = 6;
memF_ = true;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__36_DRAW:
cdid_draw_End_[0] = 9;
break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__51_DRAW:
cdid_draw_End_[0] = 11;
break;
}
subState_ = 1;
// Collision returns to the base type at every draw, covering the case after the mulligan.
CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
ConnectControl.self.TutorialAttackCharge(userF_, fld_Cdid_);
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, userF_);
ConnectControl.self.TutorialDraw(userF_, cdid_draw_End_);
if (memF_ == true)
{
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, userF_, 1);
}

break;
case 1:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 2;
ConnectControl.self.SwitchTutorial();
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_29_REBOOT:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_42_REBOOT:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__37_REBOOT:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__52_REBOOT:
{
switch (subState_)
{
case 0:
subState_ = 1;
//ターンの一番初めにrebootするときはサーバーも送受信行う
if (topUI_.GetSendCorEnd() == true)
{
topUI_.SwitchSendCor(UIControl.TOP_STATE.REBOOT_ON);
}
// The arrow is shown whether or not REBOOT_ON was sent; subState_ 1 then waits on the top panel's
// send coroutine.
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
break;
case 1:
if (topUI_.GetSendCorEnd() == true)
{
topUI_.SwitchSendCor(UIControl.TOP_STATE.REBOOT_END);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
subState_ = 2;
// Every state in this group passes true here, so the 1 memory goes to the player side.
ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, true, 1);
}
break;
case 2:
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_10_MAIN_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_22_MAIN_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_35_MAIN_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_50_MAIN_END:
{
switch (subState_)
{
case 0:
// Once effects finish, the turn timer and turn button are shown and the arrow points at the
// button.
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 1;
centerUI_.SwitchUI(UI_STATE.TURN_TIME_START, ConnectControl.STATUS.MAX);
centerUI_.SwitchUI(UI_STATE.TURN_BUTTON_IN, ConnectControl.STATUS.MAX);
centerUI_.SwitchUI(UI_STATE.TURN_OK_END, ConnectControl.STATUS.MAX);
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);

}
break;
case 1:
TCGCommon.PHASE phase_02_ = TCGCommon.PHASE.TUTORIAL_02;
// Waits for the TUTORIAL_02 phase flag and clears it as soon as it is seen, so one press ends
// exactly one turn. The MID change calls and the turn-change coroutine follow.
if (GetPhaseF(phase_02_) == true)
{
centerUI_.SwitchUI(UI_STATE.TURN_TIME_END, ConnectControl.STATUS.MAX);
centerUI_.SwitchUI(UI_STATE.TURN_BUTTON_OUT, ConnectControl.STATUS.MAX);
SetPhaseF(phase_02_, false);
ConnectControl.self.ChangeNowMID();
ConnectControl.self.ChangeErrorMID();
topUI_.SwitchCor(PnlTopUI.Top_UI.TURN_CHANGE);
subState_ = 2;
TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
}
break;
case 2:
if (topUI_.GetCorEnd() == true)
{
subState_ = 3;
ConnectControl.self.SwitchTutorial();
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__41_MAIN_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__14_MAIN_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__26_MAIN_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__58_MAIN_END:
{
// Only state 41 calls SwitchNaviCor with NAVITEXT.MAX here.
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__41_MAIN_END)
{
topUI_.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.MAX);
}
switch (subState_)
{
case 0:
//エフェクトが終わったタイミングで
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 1;
ConnectControl.self.ChangeNowMID();
ConnectControl.self.ChangeErrorMID();
// Enemy turn ends run the same MID changes and turn-change coroutine as the player's, but without
// waiting for a button.
topUI_.SwitchCor(PnlTopUI.Top_UI.TURN_CHANGE);
}
break;
case 1:
if (topUI_.GetCorEnd() == true)
{
subState_ = 2;
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.CENTER, ConnectControl.STATUS.MAX);
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_01:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_02:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_03:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_04:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_05:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_05_2:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_06:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_06_2:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_07:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_08:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_10:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_11:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_12:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_13:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_14:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_15:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_15_2:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_16:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_16_2:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_17:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_17_2:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_18:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_19:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_09:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_01:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_02:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_03:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_04:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_05:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_06:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_07:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_08:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_09:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_10:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_11:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_12:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_13:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_14:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_15:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_16:
{
// Collision is reset to the base type on every pass of a text state, not only on entry.
CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
switch (subState_)
{
case 0:
PnlBattleNaviWindow.NAVITEXT _naviText = PnlBattleNaviWindow.NAVITEXT.MAX;
// Each text state maps to the NAVITEXT value of the same name; every state listed in this case has
// an entry, so _naviText never stays MAX.
switch (state_)
{
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_01: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_01; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_02: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_02; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_03: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_03; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_04: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_04; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_05: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_05; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_05_2: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_05_2; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_06: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_06; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_06_2: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_06_2; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_07: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_07; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_08: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_08; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_09: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_09; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_10: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_10; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_11: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_11; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_12: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_12; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_13: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_13; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_14: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_14; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_15: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_15; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_15_2: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_15_2; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_16: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_16; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_16_2: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_16_2; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_17: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_17; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_17_2: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_17_2; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_18: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_18; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_19: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_04_TEXT_19; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_01: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_01; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_02: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_02; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_03: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_03; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_04: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_04; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_05: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_05; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_06: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_06; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_07: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_07; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_08: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_08; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_09: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_09; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_10: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_10; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_11: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_11; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_12: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_12; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_13: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_13; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_14: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_14; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_15: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_15; break;
case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_16: _naviText = PnlBattleNaviWindow.NAVITEXT.TUTORIAL_05_TEXT_16; break;
}
// A few texts are delayed before they appear: 0.5 s for 04_TEXT_01 and 05_TEXT_01, 2.0 s for
// 04_TEXT_03 and 05_TEXT_06, and 2.5 s for 04_TEXT_13.
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_01)
{
yield return new WaitForSeconds(0.5f);
}
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_03)
{
yield return new WaitForSeconds(2.0f);
}
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_13)
{
yield return new WaitForSeconds(2.5f);
}
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_01)
{
yield return new WaitForSeconds(0.5f);
}
if (state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_06)
{
yield return new WaitForSeconds(2.0f);
}
topUI_.SwitchNaviCor(_naviText);
subState_ = 1;
break;
case 1:
// GetNaviCor must read true on two passes in a row (subState_ 1 to 2, then 2 to 3) before the
// tutorial is switched on.
if (topUI_.GetNaviCor() == true)
{
subState_ = 2;
}
break;
case 2:
if (topUI_.GetNaviCor() == true)
{
subState_ = 3;
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.CENTER, ConnectControl.STATUS.MAX);
_preNaviText = PnlBattleNaviWindow.NAVITEXT.MAX;
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
//共通
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_01_START_______WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_03_COINTOSS____WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_45_MAIN_ATTACK_WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_05_DRAW_FIRST__WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__13_MAIN_SUMMON_WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_16_DRAW________WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_19_SPELL_______WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_20_MAIN_ATTACK_WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__25_MAIN_SUMMON_WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_28_DRAW________WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_30_REBOOT______WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_32_MAIN_ATTACK_WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_33_MAIN_ATTACK_WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__40_SET_TRAP____WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_43_REBOOT______WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_46_MAIN_SUMMON_WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__57_MAIN_SUMMON_WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_60_REBOOT______WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_62_BOOST_______WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_64_SOULBURST___WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_69_MAIN_ATTACK_WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_08_DRAW________WINDOW_END:
case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_41_DRAW________WINDOW_END:
{
switch (subState_)
{
case 0:
// Window-end states wait for effects, then open the tutorial dialog. subState_ 1 holds until the
// TUTORIAL_UI flag goes false, then the tutorial is switched and the frame updated.
if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
{
subState_ = 1;
SwitchUI(UI_STATE.TUTORIAL_DIALOG_IN, ConnectControl.STATUS.MAX);
}
break;
case 1:
if (GetUI_F(UI_F.TUTORIAL_UI, ConnectControl.STATUS.MAX) == false)
{
subState_ = 2;
ConnectControl.self.SwitchTutorial();
UpdateFrame(UI.MAX, ConnectControl.STATUS.MAX);
}
break;
}
}
break;
///////////////////////////////////////////////////////////////////
}
//リセット処理、終わった時
if (state_ != ConnectControl.self.GetTutorialState() || state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_02_END)
{
subState_ = 0;
for (int i = 0; i < conditionF_.Length; i++) conditionF_[i] = false;
for (int i = 0; i < user_HandCard.Length; i++) user_HandCard[i] = null;
for (int i = 0; i < enemy_HandCard.Length; i++) enemy_HandCard[i] = null;
//次がチュートリアル3の開始だったら抜ける
TCGCommon.TUTORIAL_STATE checkState_ = TCGCommon.TUTORIAL_STATE.TUTORIAL_03_START;
// A break outside the switch exits the while loop itself, ending the state machine when the next
// state is TUTORIAL_03_START.
if (checkState_ == ConnectControl.self.GetTutorialState()) break;
}
//終わった時
if (state_ != ConnectControl.self.GetTutorialState() || state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_03_END)
{
subState_ = 0;
for (int i = 0; i < conditionF_.Length; i++) conditionF_[i] = false;
for (int i = 0; i < user_HandCard.Length; i++) user_HandCard[i] = null;
for (int i = 0; i < enemy_HandCard.Length; i++) enemy_HandCard[i] = null;
//次がチュートリアル4の開始だったら抜ける
TCGCommon.TUTORIAL_STATE checkState_ = TCGCommon.TUTORIAL_STATE.TUTORIAL_04_START;
if (checkState_ == ConnectControl.self.GetTutorialState()) break;
}
if (state_ != ConnectControl.self.GetTutorialState() || state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_04_END)
{
subState_ = 0;
for (int i = 0; i < conditionF_.Length; i++) conditionF_[i] = false;
for (int i = 0; i < user_HandCard.Length; i++) user_HandCard[i] = null;
for (int i = 0; i < enemy_HandCard.Length; i++) enemy_HandCard[i] = null;
TCGCommon.TUTORIAL_STATE checkState_ = TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_09;
// Exits the loop when the state has just become TUTORIAL_04_TEXT_09.
if (checkState_ == ConnectControl.self.GetTutorialState()) break;
}
if (state_ != ConnectControl.self.GetTutorialState() || state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_05_END)
{
subState_ = 0;
for (int i = 0; i < conditionF_.Length; i++) conditionF_[i] = false;
for (int i = 0; i < user_HandCard.Length; i++) user_HandCard[i] = null;
for (int i = 0; i < enemy_HandCard.Length; i++) enemy_HandCard[i] = null;
TCGCommon.TUTORIAL_STATE checkState_ = TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_15;
// Exits the loop when the state has just become TUTORIAL_05_TEXT_15.
if (checkState_ == ConnectControl.self.GetTutorialState()) break;
}
// One frame per pass; none of the state cases block except through their timed WaitForSeconds
// yields.
yield return null;
}

DebugControl.AddDebugString("TUTORIAL02 done");
// phaseCor is cleared only here, after the loop has exited through one of the checkpoint breaks.
phaseCor = null;
}
}

using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// エフェクトコントローラー
/// エフェクトを管理する
/// </summary>
public class EffectControl : MonoBehaviour {
    //リソースデータ最大数
    private const int MAXEFFECT = 100;

    /// <summary>
    /// Assigned in Awake and set back to null in OnDestroy. Code inside this class also goes
    /// through it: GetLoadEffect calls self.SetEffectResource and GetDamageEffectBase calls
    /// self.StartEffect and EffectControl.self.StartPostEffect. Those paths therefore need a live
    /// instance, and a second EffectControl waking up later would take over this reference.
    /// </summary>
    public static EffectControl self;                               //どこからでも参照できるように録

    #region デバッグ関係

    //デバッグデイタ
    [SerializeField] private UIControl uiControl;                   //uiコントロール参照

    /// <summary>
    /// Used only by GetSummonMoveCor, which calls StartSummonMove on it with no null check. It has
    /// to be assigned in the Inspector before any summon move is requested.
    /// </summary>
    [SerializeField] private EffectSummonControl summonControl;    //SUMMONコントロールの参照

    /// <summary>
    /// Optional. Awake and StartPostEffect both test it for null and quietly skip post-processing,
    /// including the screen shakes from GetDamageEffectBase, when it is not assigned.
    /// </summary>
    [SerializeField] private ImageEffect imageEffect;              //イメージエフェクトの参照
    [SerializeField] private ImageEffectOnGUI imageEffectOnGUI;    //イメージエフェクトの参照

    /// <summary>
    /// When the device supports render textures, Awake replaces any serialized value with a new
    /// screen-sized texture in the first supported format. Otherwise the serialized value is kept.
    /// While it is null, SetRenderTexture and ResetRenderTexture return at once and
    /// GetRenderTexture returns null. OnDestroy_Data destroys whatever it holds.
    /// </summary>
    [SerializeField] private RenderTexture renderTexture;         //レンダーテクスチャの参照

    /// <summary>
    /// Counter behind GetDebugCard. It starts at 0 and is incremented before it is returned, so the
    /// first number handed out is 1.
    /// </summary>
    private int debugCard_;            //デバッグカード

    //テスト用3dのPrefab
    [SerializeField] private Transform[] Layer3D = new Transform[(int)LAYER.MAX];
    //パーツの親カメラ
    [SerializeField] private Camera[] camera3D = new Camera[(int)LAYER.MAX];

    /// <summary>
    /// These three Resources paths are read only by DebugLoad and DebugEffectLoad, which load them
    /// into resLblObj, res3Dobj and resTex. Changing a path changes what every later-created effect
    /// receives through Set3DTex and SetLbl in StartEffect.
    /// </summary>
    private string res3DobjName = "Prefabs/SceneBattle/Effect/BattleEffectCardQuad";  //Quadのオブジェクトの3dリソース
    private string resLblobjName = "Prefabs/SceneBattle/Effect/BattleEffectDamage";   //ラベルのオブジェクトリソース
    private string resTexName   = "Graphics/SceneBattle/DebugCard/c_002_u";          //テクスチャのリソース

    /// <summary>
    /// Given to each newly created instance whose GetEffectTex() returns true, together with
    /// resTex. It stays null until one of the debug loaders has run, so instances created before
    /// that receive null.
    /// </summary>
    private GameObject res3Dobj = null; //Quad参照
    /// <summary>
    /// Given through SetLbl to each newly created instance whose GetEffectLbl() returns true. It
    /// stays null until DebugLoad or DebugEffectLoad has loaded it.
    /// </summary>
    private GameObject resLblObj = null; //ラベルの参照

    /// <summary>
    /// Serialized so a texture can be set in the Inspector, but both debug loaders overwrite it
    /// with the Resources.Load result. That result is null when nothing at the path converts to a
    /// Texture.
    /// </summary>
    [SerializeField]private Texture resTex = null;      //テクスチャの参照

    //エフェクトの起動生成Quadface最大数
    private int createEffectMax = 0;            //生成最大数

    //ダミーオブジェクトの親（ワールド変換して表示をするオブジェクトはここの子にすること）
    public GameObject dummy_Player = null;
    /// <summary>
    /// DebugLoad and DebugEffectLoad each create fresh GameObjects for dummy_Player and dummy_Enemy
    /// on every call and overwrite these fields without removing earlier ones. Both sit under the
    /// 2D BOTTOM root, the player one at local y -100 and the enemy one at local y +100.
    /// </summary>
    public GameObject dummy_Enemy = null;
    /// <summary>
    /// Created only by DebugEffectLoad, named DUMMY_ENEMY_02, under the 3D CENTER layer root at its
    /// origin with identity rotation and unit scale.
    /// </summary>
    public GameObject dummy_Enemy_01 = null;

    #endregion

    //背景の参照
    public Dictionary<TCGCommon.BATTLEBG_ID, GameObject> bg_Resources = new Dictionary<TCGCommon.BATTLEBG_ID, GameObject>() {
        { TCGCommon.BATTLEBG_ID.MAP_1, null },
        { TCGCommon.BATTLEBG_ID.MAP_2, null },
        { TCGCommon.BATTLEBG_ID.MAP_3, null },
        { TCGCommon.BATTLEBG_ID.MAP_4, null }, };

    /// <summary>
    /// クライアント側のエフェクトリストデータ
    /// </summary>
    public readonly Dictionary<EFFECT_CLIENT, string> effect_ClientNames = new Dictionary<EFFECT_CLIENT, string> {
        { EFFECT_CLIENT.COINTOSS                    , "Prefabs/SceneBattle/Effect/CoinToss_top" },                  //コイントスするよ
        { EFFECT_CLIENT.TAPEFFECT                   , "Prefabs/SceneBattle/Effect/BattleEffectTap" },               //タップ
        { EFFECT_CLIENT.TAPEFFECT_FLASH             , "Prefabs/SceneBattle/Effect/BattleEffectTap_Main" },          //タップ_マジックフラッシュ
        { EFFECT_CLIENT.TAPEFFECT_ALWAYS            , "Prefabs/SceneBattle/Effect/BattleEffectTap_Always" },        //タップのみ
        { EFFECT_CLIENT.OH_MEMORY                   , "Prefabs/SceneBattle/Effect/BattleEffectOhMemory" },          //マリガン
        { EFFECT_CLIENT.OH_SWITCH                   , "Prefabs/SceneBattle/Effect/BattleEffectOhSwitch" },          //サイド
        { EFFECT_CLIENT.BATTLE_END_PLAYER           , "Prefabs/SceneBattle/Effect/BattleEffectGameEnd_Player" },    //バトル終了自分用
        { EFFECT_CLIENT.BATTLE_END_ENEMY            , "Prefabs/SceneBattle/Effect/BattleEffectGameEnd_Enemy" },    //バトル終了相手用
        { EFFECT_CLIENT.TRAP_ALWAYS_PLAYER          , "Prefabs/SceneBattle/Effect/BattleEffectTrap_Player" },    //自分のトラップ発動
        { EFFECT_CLIENT.TRAP_ALWAYS_ENEMY           , "Prefabs/SceneBattle/Effect/BattleEffectTrap_Enemy" },    //相手のトラップ発動
        { EFFECT_CLIENT.TRAP_FLASH_PLAYER           , "Prefabs/SceneBattle/Effect/BattleEffectTrapFlash_Player" }, //自分のトラップマジックフラッシュ
        { EFFECT_CLIENT.TRAP_FLASH_ENEMY            , "Prefabs/SceneBattle/Effect/BattleEffectTrapFlash_Enemy" }, //相手のトラップマジックフラッシュ

        { EFFECT_CLIENT.SOUL_FLASH_PLAYER           , "Prefabs/SceneBattle/Effect/BattleEffectSoulBurst_Flash_Player" }, //自分のソウルバーストフラッシュ
        { EFFECT_CLIENT.SOUL_FLASH_ENEMY            , "Prefabs/SceneBattle/Effect/BattleEffectSoulBurst_Flash_Enemy" }, //相手のソウルバーストフラッシュ

        { EFFECT_CLIENT.BARRIER                     , "Prefabs/SceneBattle/Effect/BattleEffectBarrier" },        //バリア
        { EFFECT_CLIENT.UNITLINE                    , "Prefabs/SceneBattle/Effect/BattleEffectUnitLine" },        //ユニットライン

        { EFFECT_CLIENT.SOUL_FLASH_MAIN             , "Prefabs/SceneBattle/Effect/BattleEffectSoulBurst_Main" }, //常時ソウルバーストフラッシュ

        { EFFECT_CLIENT.SOUL_FLASH_SUB_PLAYER       , "Prefabs/SceneBattle/Effect/BattleEffectSoulBurst_Flash_Sub_Player" }, //自分のソウルバーストフラッシュ（バーニングゲージ上昇時）
        { EFFECT_CLIENT.SOUL_FLASH_SUB_ENEMY        , "Prefabs/SceneBattle/Effect/BattleEffectSoulBurst_Flash_Sub_Enemy" }, //相手のソウルバーストフラッシュ（バーニングゲージ上昇時）

    };


    //エフェクトのprefab記憶用
    public Dictionary<EFFECT_CLIENT, GameObject> effect_ClientObj = new Dictionary<EFFECT_CLIENT, GameObject>() {
        { EFFECT_CLIENT.COINTOSS            , null },     //コイントスするよ
        { EFFECT_CLIENT.TAPEFFECT           , null },     //タップ
        { EFFECT_CLIENT.TAPEFFECT_FLASH     , null },     //タップ_マジックフラッシュ
        { EFFECT_CLIENT.TAPEFFECT_ALWAYS    , null },     //タップのみ
        { EFFECT_CLIENT.OH_MEMORY           , null },           //マリガン
        { EFFECT_CLIENT.OH_SWITCH           , null },           //サイド
        { EFFECT_CLIENT.BATTLE_END_PLAYER   , null },           //バトル終了自分用
        { EFFECT_CLIENT.BATTLE_END_ENEMY    , null },           //バトル終了相手用
        { EFFECT_CLIENT.TRAP_ALWAYS_PLAYER  , null },           //トラップたたききアラート自分用
        { EFFECT_CLIENT.TRAP_ALWAYS_ENEMY   , null },           //トラップたたききアラート相手用
        { EFFECT_CLIENT.TRAP_FLASH_PLAYER   , null },           //トラップマジックフラッシュ自分用
        { EFFECT_CLIENT.TRAP_FLASH_ENEMY    , null },           //トラップマジックフラッシュ相手用
        { EFFECT_CLIENT.SOUL_FLASH_PLAYER   , null },           //ソウルバーストマジックフラッシュ自分用
        { EFFECT_CLIENT.SOUL_FLASH_ENEMY    , null },           //ソウルバーストマジックフラッシュ相手用
        { EFFECT_CLIENT.BARRIER             , null },           //バリア
        { EFFECT_CLIENT.UNITLINE            , null },           //ユニットライン
        { EFFECT_CLIENT.SOUL_FLASH_MAIN            , null },           //ソウルバーストフラッシュすね上

        { EFFECT_CLIENT.SOUL_FLASH_SUB_PLAYER            , null },     //ソウルバーストフラッシュすね上さぶ自分用
        { EFFECT_CLIENT.SOUL_FLASH_SUB_ENEMY             , null },     //ソウルバーストフラッシュすね上さぶ相手用

    };
    //エフェクトのprefab使用レイヤーを紐づける
    public Dictionary<EFFECT_CLIENT, LAYER> effect_ClientLayer = new Dictionary<EFFECT_CLIENT, LAYER> {
        { EFFECT_CLIENT.COINTOSS                    , LAYER.TOP },          //コイントスするよ
        { EFFECT_CLIENT.TAPEFFECT                   , LAYER.TAP_EFFECT   }, //タップ
        { EFFECT_CLIENT.TAPEFFECT_FLASH             , LAYER.TAP_EFFECT   }, //タップ_マジックフラッシュ
        { EFFECT_CLIENT.TAPEFFECT_ALWAYS            , LAYER.TAP_EFFECT  },  //タップのみ
        { EFFECT_CLIENT.OH_MEMORY                   , LAYER.CENTER  },           //マリガン
        { EFFECT_CLIENT.OH_SWITCH                   , LAYER.CENTER  },           //サイド
        { EFFECT_CLIENT.BATTLE_END_PLAYER           , LAYER.TAP_EFFECT  },           //バトル終了自分用
        { EFFECT_CLIENT.BATTLE_END_ENEMY            , LAYER.TAP_EFFECT  },           //バトル終了相手用
        { EFFECT_CLIENT.TRAP_ALWAYS_PLAYER          , LAYER.CENTER  },           //トラップ常時エフェクト自分用
        { EFFECT_CLIENT.TRAP_ALWAYS_ENEMY           , LAYER.CENTER  },           //トラップ常時エフェクト相手用
        { EFFECT_CLIENT.TRAP_FLASH_PLAYER           , LAYER.BOTTOM },         //トラップ_マジックフラッシュ自分用
        { EFFECT_CLIENT.TRAP_FLASH_ENEMY            , LAYER.BOTTOM },         //トラップ_マジックフラッシュ相手用
        { EFFECT_CLIENT.SOUL_FLASH_PLAYER           , LAYER.TOP },           //ソウルバースト_マジックフラッシュ自分用
        { EFFECT_CLIENT.SOUL_FLASH_ENEMY            , LAYER.TOP },           //ソウルバースト_マジックフラッシュ相手用
        { EFFECT_CLIENT.BARRIER                     , LAYER.CENTER},        //バリア
        { EFFECT_CLIENT.UNITLINE                    , LAYER.BOTTOM},        //ユニットライン

        { EFFECT_CLIENT.SOUL_FLASH_MAIN             , LAYER.TAP_EFFECT },           //常時ソウルバーストフラッシュ
        { EFFECT_CLIENT.SOUL_FLASH_SUB_PLAYER       , LAYER.TOP },     //ソウルバーストフラッシュすね上さぶ自分用
        { EFFECT_CLIENT.SOUL_FLASH_SUB_ENEMY        , LAYER.TOP },     //ソウルバーストフラッシュすね上さぶ相手用

    };

    //エフェクトの時間を指定
    public Dictionary<EFFECT_CLIENT, float> effect_ClientTimes = new Dictionary<EFFECT_CLIENT, float>() {
        { EFFECT_CLIENT.COINTOSS            , 3.5f },           //コイントスするよ
         { EFFECT_CLIENT.TAPEFFECT          , 1.0f },           //タップ
         { EFFECT_CLIENT.TAPEFFECT_FLASH    , 1.0f },           //タップ_マジックフラッシュ
         { EFFECT_CLIENT.TAPEFFECT_ALWAYS   , 1.0f },    //タップのみ
         { EFFECT_CLIENT.OH_MEMORY          , 1.0f },           //マリガン
         { EFFECT_CLIENT.OH_SWITCH          , 1.0f },           //サイド
         { EFFECT_CLIENT.BATTLE_END_PLAYER          , 1.0f },           //バトル終了自分用
         { EFFECT_CLIENT.BATTLE_END_ENEMY          , 1.0f },           //バトル終了相手用
        { EFFECT_CLIENT.TRAP_ALWAYS_PLAYER          , 1.0f },           //トラップ常時エフェクト自分用
        { EFFECT_CLIENT.TRAP_ALWAYS_ENEMY           , 1.0f },           //トラップ常時エフェクト相手用
        { EFFECT_CLIENT.TRAP_FLASH_PLAYER           , 1.0f },           //トラップ_マジックフラッシュ自分用
        { EFFECT_CLIENT.TRAP_FLASH_ENEMY            , 1.0f },           //トラップ_マジックフラッシュ相手用
        { EFFECT_CLIENT.SOUL_FLASH_PLAYER           , 1.0f },           //ソウルバースト_マジックフラッシュ自分用
        { EFFECT_CLIENT.SOUL_FLASH_ENEMY            , 1.0f },           //ソウルバースト_マジックフラッシュ相手用

        { EFFECT_CLIENT.BARRIER            , 1.0f },           //バリア
        { EFFECT_CLIENT.UNITLINE           , 1.0f },           //ユニットライン
        { EFFECT_CLIENT.SOUL_FLASH_MAIN           , 1.0f },           //常時ソウルバーストフラッシュ

        { EFFECT_CLIENT.SOUL_FLASH_SUB_PLAYER            , 1.0f },           //ソウルバースト_マジックフラッシュすね上さぶ自分用
        { EFFECT_CLIENT.SOUL_FLASH_SUB_ENEMY             , 1.0f },           //ソウルバースト_マジックフラッシュすね上さぶ相手用
    };

    //タップエフェクトの参照
    [SerializeField] private BattleTapEffect[] tapEffect = new BattleTapEffect[3];

    //エフェクトリソースの参照
    public Dictionary<TCGCommon.EFFECT_ID, GameObject> effect_Resources = new Dictionary<TCGCommon.EFFECT_ID, GameObject>() {
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_002, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_003, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_004, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_005, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_006, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_007, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_008, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_009, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_010, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_011, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_012, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_013, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_014, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_015, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_016, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_017, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_018, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_019, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_020, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_021, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_022, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_023, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_023_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_024, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_025, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_026, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_027, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_028, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_029, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_030, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_031, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_032, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_033, null },
        { TCGCommon.EFFECT_ID.ATTACK_NORMAL_034, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_003, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_004, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_005, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_006, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_007, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_008, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_009, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_010, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_011, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012_002, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_013, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_015, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_017, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_018, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_018_002, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_019, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_020, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_022, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_023, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_024, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_025, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_026, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_028, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_029, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_030, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_031, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_032, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_034, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_035, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_036, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_038, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_039, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_040, null },
        { TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_041, null },
        { TCGCommon.EFFECT_ID.STATUS_001, null },
        { TCGCommon.EFFECT_ID.STATUS_001_001, null },
        { TCGCommon.EFFECT_ID.STATUS_002, null },
        { TCGCommon.EFFECT_ID.STATUS_002_001, null },
        { TCGCommon.EFFECT_ID.STATUS_003, null },
        { TCGCommon.EFFECT_ID.STATUS_004, null },
        { TCGCommon.EFFECT_ID.STATUS_005, null },
        { TCGCommon.EFFECT_ID.STATUS_006, null },
        { TCGCommon.EFFECT_ID.STATUS_007, null },
        { TCGCommon.EFFECT_ID.STATUS_008, null },
        { TCGCommon.EFFECT_ID.STATUS_009, null },
        { TCGCommon.EFFECT_ID.STATUS_010, null },
        { TCGCommon.EFFECT_ID.STATUS_011, null },
        { TCGCommon.EFFECT_ID.STATUS_012, null },
        { TCGCommon.EFFECT_ID.STATUS_013, null },
        { TCGCommon.EFFECT_ID.STATUS_014, null },
        { TCGCommon.EFFECT_ID.STATUS_BAD_001, null },
        { TCGCommon.EFFECT_ID.STATUS_BAD_002, null },
        { TCGCommon.EFFECT_ID.STATUS_BAD_003, null },
        { TCGCommon.EFFECT_ID.STATUS_BAD_004, null },
        { TCGCommon.EFFECT_ID.STATUS_BAD_005, null },
        { TCGCommon.EFFECT_ID.STATUS_015, null },
        { TCGCommon.EFFECT_ID.STATUS_016, null },
        { TCGCommon.EFFECT_ID.STATUS_017, null },
        { TCGCommon.EFFECT_ID.STATUS_018, null },
        { TCGCommon.EFFECT_ID.STATUS_019, null },
        { TCGCommon.EFFECT_ID.STATUS_021, null },
        { TCGCommon.EFFECT_ID.STATUS_022, null },
        { TCGCommon.EFFECT_ID.STATUS_023, null },
        { TCGCommon.EFFECT_ID.STATUS_024, null },
        { TCGCommon.EFFECT_ID.STATUS_025, null },
        { TCGCommon.EFFECT_ID.KEYWORD_001, null },
        { TCGCommon.EFFECT_ID.KEYWORD_002, null },
        { TCGCommon.EFFECT_ID.KEYWORD_003, null },
        { TCGCommon.EFFECT_ID.KEYWORD_004, null },
        { TCGCommon.EFFECT_ID.KEYWORD_005, null },
        { TCGCommon.EFFECT_ID.KEYWORD_005_001, null },
        { TCGCommon.EFFECT_ID.KEYWORD_005_001_U, null },
        { TCGCommon.EFFECT_ID.KEYWORD_006, null },
        { TCGCommon.EFFECT_ID.KEYWORD_007, null },
        { TCGCommon.EFFECT_ID.KEYWORD_008, null },
        { TCGCommon.EFFECT_ID.APPEAR_UNIT_EFFECT_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_SPELL_EFFECT_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_TRAP_EFFECT_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_003, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_004, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_005, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_006, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_007, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_008, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_008_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_009, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_010, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_011, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_012, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_020, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_021_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_021_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_NORMAL_022, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_001_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_002_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_002_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_003, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_004, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_004_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_004_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_005, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_006, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_006_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_007, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_007_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_007_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_008, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_009, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_009_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_009_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_009_003, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_010, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_010_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_010_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_010_003, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_011, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_011_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_011_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_012, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_013, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_013_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_014, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_014_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_015, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_015_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_016, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_016_001_U, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_016_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_017, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_017_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_018, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_018_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_019, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_020, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_020_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_020_002, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_021, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_022, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_022_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_023, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_023_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_024, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_024_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_025, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_025_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_026, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_027, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_027_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_028, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_029, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_030, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_031, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_032, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_033, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_034, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_035, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_035_001, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_036, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_037, null },
        { TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_038, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_001, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_002, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_003, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_004, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_005, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_006, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_007, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_011, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_012, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_013, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_014, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_015, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_016, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_017, null },
        { TCGCommon.EFFECT_ID.BLANK_SPECIAL_018, null },
        { TCGCommon.EFFECT_ID.SOUL_LAPIS_01, null },
        { TCGCommon.EFFECT_ID.SOUL_UNION_01, null },
        { TCGCommon.EFFECT_ID.SOUL_TAOSIN_01, null },
        { TCGCommon.EFFECT_ID.SOUL_MAGNA_01, null },
        { TCGCommon.EFFECT_ID.SOUL_SHEDO_01, null },
        { TCGCommon.EFFECT_ID.SOUL_LAPIS_02, null },
        { TCGCommon.EFFECT_ID.SOUL_UNION_02, null },
        { TCGCommon.EFFECT_ID.SOUL_TAOSIN_02, null },
        { TCGCommon.EFFECT_ID.SOUL_MAGNA_02, null },
        { TCGCommon.EFFECT_ID.SOUL_SHEDO_02, null },
        { TCGCommon.EFFECT_ID.SOUL_LAPIS_03, null },
        { TCGCommon.EFFECT_ID.SOUL_UNION_03, null },
        { TCGCommon.EFFECT_ID.SOUL_TAOSIN_03, null },
        { TCGCommon.EFFECT_ID.SOUL_MAGNA_03, null },
        { TCGCommon.EFFECT_ID.SOUL_SHEDO_03, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_002, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_003, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_004, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_005, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_006, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_006_001, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_007, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_008, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_009, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_010, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_011, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_012, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_013, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_014, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_015, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_016, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_017, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_018, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_019, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_020, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_021, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_022, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_023, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_024, null },
        { TCGCommon.EFFECT_ID.ATTACK_SPELL_024_002, null },
        { TCGCommon.EFFECT_ID.SOUL_LV1, null },
        { TCGCommon.EFFECT_ID.SOUL_LV2, null },
        { TCGCommon.EFFECT_ID.SOUL_LV3, null },
    };

    /// <summary>
    /// Index in effect_List of the inactive instance matched by the latest GetEffectStatck call, or
    /// -1 when none matched. EffectStackUpdate reads it, so the two calls must follow each other
    /// inside one StartEffect with no list change in between.
    /// </summary>
    private int updateEffectNum = -1;       //更新用数値
    /// <summary>
    /// Index of the most recent inactive entry below MAXEFFECT seen by GetEffectStatck during its
    /// scan, or -1 if there was none. The index is recorded before the id test, so when the match
    /// lies below index 100 this value equals updateEffectNum.
    /// </summary>
    private int notActiveEffectNum = -1;    //非アクティブ用数値

    //生成したエフェクトのリスト
    private List<EffectBase> effect_List = new List<EffectBase>();

    //3Dカメラの親参照リンク(sceneスクリプトからEffextControlが有効になるとリンク)
    public Transform GetLayer3D(LAYER layer3D) {
        // Indexes the serialized array directly by the enum value. With the default size of
        // (int)LAYER.MAX, passing LAYER.MAX (6) throws IndexOutOfRangeException, which is why
        // GetParent and GetObjLayer turn MAX into a concrete layer before calling here.
        return Layer3D[(int)layer3D];
    }

    /// <summary>
    /// Same indexing rule as GetLayer3D. Every camera3D slot used by SetRenderTexture,
    /// ResetRenderTexture, GetWorldPoint and DebugLoad must be assigned, because none of those
    /// callers checks for null.
    /// </summary>
    public Camera GetCarame3D(LAYER layer3D) {
        return camera3D[(int)layer3D];
    }

    /// <summary>
    /// The 2D layers belong to UIControl. This method and GetCarame2D only forward to it, so
    /// uiControl must be assigned for them, for DebugLoad and for GetWorldPoint to work.
    /// </summary>
    public Transform GetLayer2D(UIControl.LAYER layer2D) {
        return uiControl.GetLayer2D(layer2D);
    }

    public Camera GetCarame2D(UIControl.LAYER layer2D) {
        return uiControl.GetCamera2D(layer2D);
    }

    /// <summary>
    /// Sets self first, so the singleton exists before the render-texture probe and
    /// ImageEffect.Init run. Awake runs once per instance, and any EffectControl woken later
    /// replaces self.
    /// </summary>
    private void Awake() {
        self = this;

        //携帯端末がレンダーテクスチャを対応していない場合処理が不可能なため無効にする
        if (SystemInfo.supportsRenderTextures) {
            //表現方法を確保する
            RenderTextureFormat[] usingRT = {
                RenderTextureFormat.ARGB32,			//32bit ARGBフォーマット
				RenderTextureFormat.ARGB4444,		//16bit ARGBフォーマット
				RenderTextureFormat.ARGB1555,		//16bit ARGBフォーマット
				RenderTextureFormat.RGB565,			//16bit RGBフォーマット
				RenderTextureFormat.BGRA32,			//32bit BGRAフォーマット
                RenderTextureFormat.Default,        //デフォルトフォーマット
            };


            //機種によるレンジテクスチャのフォーマットを行い調査生成する
            foreach (RenderTextureFormat usingRt_ in usingRT) {
                // Tries the formats in the listed order and keeps the first one the device
                // supports. For example, a device without ARGB32 but with ARGB4444 gets a 16-bit
                // ARGB4444 texture. The third constructor argument of 0 asks for no depth buffer,
                // and the screen size is read only once here, so later resolution changes are not
                // followed.
                if (SystemInfo.SupportsRenderTextureFormat(usingRt_)) {
                    renderTexture = new RenderTexture(Screen.width,Screen.height, 0, usingRt_);
                    // Stops after the first supported format. Without the break, each further
                    // supported format would allocate another texture and overwrite the field,
                    // leaving the earlier textures unreferenced and never destroyed.
                    break;
                }
            }
        }

        //ポストエフェクトの初期化
        if (imageEffect != null) {
            imageEffect.Init();
        }
    }

    /// <summary>
    /// Public teardown that OnDestroy also calls. It removes the keys themselves rather than
    /// nulling the values, so afterwards indexer lookups such as StartClientEffect and
    /// GetClientTime throw KeyNotFoundException. StartEffect and SetEffectResource, which check
    /// ContainsKey first, return or do nothing instead.
    /// </summary>
    public void OnDestroy_Data() {
        //静的データ
        effect_ClientObj.Clear();
        // effect_ClientNames is readonly, but that only fixes the reference; Clear still empties
        // it, so client prefabs cannot be loaded again after this call.
        effect_ClientNames.Clear();
        effect_ClientLayer.Clear();
        effect_ClientTimes.Clear();
        effect_Resources.Clear();
        // Drops the references only. Instances created by StartEffect are not destroyed here and
        // stay wherever they were parented.
        effect_List.Clear();
        bg_Resources.Clear();

        if(renderTexture != null) {
            // Destroys the texture and then nulls the field, so SetRenderTexture and
            // ResetRenderTexture become no-ops and GetRenderTexture returns null.
            Destroy(renderTexture);
            renderTexture = null;
        }

        // Runs after every dictionary has been emptied, so templates and prefabs that were held
        // only by these tables can be freed. The call is asynchronous, so the memory is released
        // some time after this method returns.
        Resources.UnloadUnusedAssets();

    }

    private void OnDestroy() {
        TCGCommon.BattleDebugLog("EffectcColtrol::OnDestroy");
        //参照解除
        self = null;

        // self is cleared before the data, so other scripts stop reaching this instance before its
        // tables are emptied.
        OnDestroy_Data();
    }

    //バトル画面用マップ取得=========================
    public void SetLoadBattleMap(TCGCommon.BATTLEBG_ID bg_id_ = TCGCommon.BATTLEBG_ID.MAX) {
        // BATTLEBG_ID.MAX is the default and means the game data's main background. This method
        // only queues the download. GetLoadBattleMap must be called after DownLoadManager has
        // finished to instantiate the background.
        TCGCommon.BATTLEBG_ID sendBgId = bg_id_;
        if (sendBgId == TCGCommon.BATTLEBG_ID.MAX) {
            sendBgId = ConnectControl.self.GetGameData().GetMainBg();
        }

        // start is 1 only for ids present in bg_Resources (MAP_1 to MAP_4), so the loop below runs
        // at most once. Any other id leaves start at 0 and nothing is requested.
        int start = bg_Resources.ContainsKey(sendBgId) ? 1 : 0; //背景のNULLチェック;

        //背景の初期化をチェック
        if (start > 0) {
            //背景の情報がなければセットする
            if (bg_Resources[sendBgId] == null) {

                for (int i = 0, max = start; i < max; i++) {
                    string asName = TCGCommon.battleBg_AssetNames[sendBgId];

                    // Queues the asset named in TCGCommon.battleBg_AssetNames. A missing key in
                    // that table throws KeyNotFoundException here even though bg_Resources knows
                    // the id.
                    DownLoadManager.self.SetResource(asName, DownLoadManager.ASSETTYPE.BATTLEMAP, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);

                }
            }
        }
    }

    /// <summary>
    /// Counterpart of SetLoadBattleMap. It fetches the downloaded asset and passes it to
    /// SetCameraBattleMap, which instantiates it. When an instance is already stored for the id the
    /// fetch is skipped, so repeated calls never duplicate a background.
    /// </summary>
    public void GetLoadBattleMap(TCGCommon.BATTLEBG_ID bg_id_ = TCGCommon.BATTLEBG_ID.MAX) {
        TCGCommon.BATTLEBG_ID sendBgId = bg_id_;
        if (sendBgId == TCGCommon.BATTLEBG_ID.MAX) {
            sendBgId = ConnectControl.self.GetGameData().GetMainBg();
        }

        int start = bg_Resources.ContainsKey(sendBgId) ? 1 : 0; //背景のNULLチェック;

        //背景の初期化をチェック
        if (start > 0) {
            //背景の情報がなければセットする
            if (bg_Resources[sendBgId] == null) {

                for (int i = 0, max = start; i < max; i++) {
                    string asName = TCGCommon.battleBg_AssetNames[sendBgId];

                    // The cast throws InvalidCastException if the returned object is not a
                    // GameObject. A null result reaches SetCameraBattleMap, which takes its reuse
                    // branch, finds the slot empty and does nothing.
                    GameObject setObj = (GameObject)DownLoadManager.self.GetGameobject(asName, DownLoadManager.ASSETTYPE.BATTLEMAP, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);

                    //各背景をリソースにセットし、カメラもセットする;
                    SetCameraBattleMap(sendBgId, setObj);

                }
            }
        }
    }

    /// <summary>
    /// 参照で持たれた情報をカメラに紐づける
    /// </summary>
    public GameObject SetCameraBattleMap(TCGCommon.BATTLEBG_ID bg_id_ = TCGCommon.BATTLEBG_ID.MAX, GameObject obj_ = null) {
        // Has two modes chosen by obj_. With null it re-shows the instance already stored for the
        // id. With a prefab it creates, hides and stores a new instance under the BG_3D layer
        // root. MAX again means the main background from the game data.
        TCGCommon.BATTLEBG_ID sendBgId = bg_id_;
        if (sendBgId == TCGCommon.BATTLEBG_ID.MAX) {
            sendBgId = ConnectControl.self.GetGameData().GetMainBg();
        }

        if (obj_ == null) {
            // Needs a stored instance. If the id is unknown or its slot is still null, obj_ stays
            // null and nothing is activated.
            if (bg_Resources.ContainsKey(sendBgId) && bg_Resources[sendBgId] != null) {
                //背景の情報があるのでオブジェクトを設定する
                obj_ = bg_Resources[sendBgId];
                obj_.SetActive(true);
            }
        } else {
            //リソース起動
            if (obj_ != null) {
                //生成したときはモデル情報で設定する
                GameObject addObj = ((UnityEngine.Object)GameObject.Instantiate(obj_)) as GameObject;    //オブジェクト生成
                // The new background starts hidden. It becomes visible only when this method is
                // called again without obj_ and takes the reuse branch.
                addObj.SetActive(false);
                // SetParent keeps the world pose by default, so the next three lines reset
                // position, rotation and scale to sit exactly at the BG_3D root's origin.
                addObj.transform.SetParent(this.GetLayer3D(LAYER.BG_3D));

                addObj.transform.localPosition = Vector3.zero;
                addObj.transform.localRotation = Quaternion.identity;
                addObj.transform.localScale = Vector3.one;

                //各背景をリソースにセットし、カメラもセットする;
                bg_Resources[sendBgId] = addObj;

            }
        }

        

        // In the reuse branch this is the stored instance. In the create branch it is the obj_
        // argument, the source asset, not the new clone, which can only be reached through
        // bg_Resources.
        return obj_;
    }

    //↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓　以下からがクライアント端末処理　↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓
    /// <summary>
    /// クライアントサイドリソースロード
    /// </summary>
    /// <param name="client_"></param>
    /// <returns></returns>
    private GameObject Client_ResourceLoad(EFFECT_CLIENT client_) {
        // Resources.Load returns null when the path holds no GameObject. The null is cached, so
        // StartClientEffect tries the load again on every later call for that kind.
        effect_ClientObj[client_] = Resources.Load<GameObject>(effect_ClientNames[client_]);

        return effect_ClientObj[client_];
    }

    /// <summary>
    /// クライアントサイドでのエフェクト生成を行う
    /// </summary>
    /// <param name="client_">生成したいクライアント端末エフェクト</param>
    /// <param name="wPos">ポジション</param>
    public GameObject StartClientEffect(EFFECT_CLIENT client_, Vector3 wPos) {
        // eff_ stays null unless an object is instantiated in this call, and that decides the
        // return value described at the end of the method.
        GameObject eff_ = null;  //エフェクト取得用
        
        //リソースがない場合は参照を行う
        if (effect_ClientObj[client_] == null) {
            // Loads each client prefab once; later calls reuse the cached object in
            // effect_ClientObj. Passing EFFECT_CLIENT.MAX throws KeyNotFoundException here, since
            // no table has that key.
            Client_ResourceLoad(client_);
        }


        switch (client_) {
           
            // Every kind except TAPEFFECT shares this path and gets a fresh instance per call.
            // Nothing here destroys those instances, so their lifetime is left to the prefab or to
            // the caller holding the returned object.
            case EFFECT_CLIENT.COINTOSS:
            case EFFECT_CLIENT.TAPEFFECT_FLASH:
            case EFFECT_CLIENT.TAPEFFECT_ALWAYS:
            case EFFECT_CLIENT.OH_MEMORY:
            case EFFECT_CLIENT.OH_SWITCH:
            case EFFECT_CLIENT.BATTLE_END_PLAYER:
            case EFFECT_CLIENT.BATTLE_END_ENEMY:
            case EFFECT_CLIENT.TRAP_ALWAYS_PLAYER:
            case EFFECT_CLIENT.TRAP_ALWAYS_ENEMY:
            case EFFECT_CLIENT.TRAP_FLASH_PLAYER:
            case EFFECT_CLIENT.TRAP_FLASH_ENEMY:
            case EFFECT_CLIENT.SOUL_FLASH_PLAYER:
            case EFFECT_CLIENT.SOUL_FLASH_ENEMY:
            case EFFECT_CLIENT.BARRIER:
            case EFFECT_CLIENT.UNITLINE:
            case EFFECT_CLIENT.SOUL_FLASH_MAIN:
            case EFFECT_CLIENT.SOUL_FLASH_SUB_PLAYER:
            case EFFECT_CLIENT.SOUL_FLASH_SUB_ENEMY:
                eff_ = (GameObject)GameObject.Instantiate(effect_ClientObj[client_]);

                // Assigning transform.parent keeps the world pose, so position is set after
                // reparenting and scale and rotation are then reset relative to the new parent.
                // For example, COINTOSS goes under the TOP root and UNITLINE under the BOTTOM
                // root, following effect_ClientLayer.
                eff_.transform.parent = GetLayer3D(effect_ClientLayer[client_]);
                // GetWorldPoint always converts through the BOTTOM cameras, whichever layer root
                // the effect was parented to.
                eff_.transform.position = GetWorldPoint(eff_.transform, wPos);
                eff_.transform.localScale = Vector3.one;
                eff_.transform.localRotation = Quaternion.identity;
                break;
           
            // TAPEFFECT uses a fixed pool the size of the tapEffect array (three by default), and
            // each slot is instantiated the first time it is visited. Slots are tried in order and
            // the first free one starts.
            case EFFECT_CLIENT.TAPEFFECT:
                BattleTapEffect tapEffect_ = null;
                for (int i = 0; i < tapEffect.Length; i++) {
                    //nullの場合は生成
                    if (tapEffect[i] == null) {
                        eff_ = (GameObject)GameObject.Instantiate(effect_ClientObj[client_]);
                        eff_.transform.parent = GetLayer3D(effect_ClientLayer[client_]);
                        // The prefab must carry a BattleTapEffect. Otherwise the slot stays null
                        // and the transform access just below throws NullReferenceException.
                        tapEffect[i] = eff_.GetComponent<BattleTapEffect>();
                    }

                    //クリアして重複チェック
                    tapEffect_ = tapEffect[i];
                    // Every slot visited is moved to wPos before its busy check, including a slot
                    // that is still playing.
                    tapEffect_.transform.position = GetWorldPoint(tapEffect_.transform, wPos);
                    tapEffect_.transform.localScale = Vector3.one;
                    tapEffect_.transform.localRotation = Quaternion.identity;

                    // GetEndCor() returning false marks the slot as busy, so the loop moves on.
                    // When all slots are busy, the loop ends without starting anything.
                    if (!tapEffect_.GetEndCor()) {
                        //重複なら別を探す
                        tapEffect_ = null;
                    }

                    //有効なら起動
                    if (tapEffect_ != null) {
                        // Starts the first free slot and leaves the loop, so one call plays at
                        // most one tap effect.
                        tapEffect_.StartEffect();
                        break;
                    }
                }
                
                break;
        }

        // For the shared path this is the new clone. For TAPEFFECT it is the object instantiated
        // during this call, or null when an existing pooled slot was reused.
        return eff_;
    }
    /// <summary>
    /// 紐づけられたエフェクトの時間取得
    /// </summary>
    /// <param name="client_">紐づけられているクライアントエフェクトのID</param>
    /// <returns>再生時間</returns>
    public float GetClientTime(EFFECT_CLIENT client_) {
        // Uses the indexer, so a key removed by OnDestroy_Data throws KeyNotFoundException.
        // COINTOSS gives 3.5 and every other kind 1.0.
        return effect_ClientTimes[client_];
    }
    //===============================================================================
    //デバッグ関連＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
    public int GetDebugCard() {
        // Pre-increment, so the calls return 1, 2, 3 and so on. The counter never resets within
        // one instance.
        debugCard_++;
        return debugCard_;
    }

    /// <summary>
    /// Sets the depth of every 3D camera from the 2D TOP layer's z scale and its camera's local z,
    /// then loads the debug assets and creates the two dummy parents. The 2D cameras and layers
    /// from uiControl must already exist.
    /// </summary>
    public void DebugLoad() {
        float move_screen = this.uiControl.GetLayer2D(UIControl.LAYER.TOP).transform.localScale.z;
        float c_pos_ = -685f;
        float CameraZ = this.GetCarame2D(UIControl.LAYER.TOP).transform.localPosition.z;
        float expZ = CameraZ - c_pos_;
        // With a 2D TOP layer z scale of 1 and camera local z of -500, expZ is -500 + 685 = 185
        // and minZ is 1 × (-500 + 185) × 2 = -630. With a camera at -685, expZ is 0 and minZ is
        // -1370.
        float minZ = move_screen * (CameraZ + expZ) * 2.0f;

        for(int i = 0; i < (int)LAYER.MAX; i++) {
            Vector3 rot = new Vector3(0, 0, minZ);
            // All (int)LAYER.MAX cameras, POST_EFFECT included, get the same local position (0, 0,
            // minZ), replacing any x and y they had.
            camera3D[i].transform.localPosition = rot;
        }

        //パーツのqademプレハブを読み込む
        resLblObj = (Resources.Load(resLblobjName) as GameObject);
        res3Dobj = (Resources.Load(res3DobjName) as GameObject);       
        resTex = (Resources.Load(resTexName) as Texture);

        //ダミーオブジェクトの生成（手札の処理に使う）
        GameObject root2D = uiControl.GetLayer2D(UIControl.LAYER.BOTTOM).gameObject;

        // A new object is created on every call, so calling DebugLoad twice leaves two DUMMY_01
        // objects in the hierarchy, of which only the last is referenced.
        dummy_Player = new GameObject();
        dummy_Player.name = "DUMMY_01";
        dummy_Player.transform.parent = root2D.transform;
        dummy_Player.transform.localPosition = new Vector3(0, -100, 0);
        dummy_Player.transform.localRotation = Quaternion.identity;
        dummy_Player.transform.localScale = Vector3.one;

        dummy_Enemy = new GameObject();
        dummy_Enemy.name = "DUMMY_02";
        dummy_Enemy.transform.parent = root2D.transform;
        dummy_Enemy.transform.localPosition = new Vector3(0, 100, 0);
        dummy_Enemy.transform.localRotation = Quaternion.identity;
        dummy_Enemy.transform.localScale = Vector3.one;
    }

    #region 旧式コルーチン
    /// <summary>
    /// Coroutine version of DebugLoad that also creates dummy_Enemy_01 and loads the one-shot sound
    /// data. It only runs when passed to StartCoroutine. Unlike DebugLoad it does not reposition
    /// the 3D cameras.
    /// </summary>
    private System.Collections.IEnumerator DebugEffectLoad() {
        //パーツのqademプレハブを読み込む
        resLblObj = (Resources.Load(resLblobjName) as GameObject);
        res3Dobj = (Resources.Load(res3DobjName) as GameObject);
        resTex = (Resources.Load(resTexName) as Texture);

        //ダミーオブジェクトの生成（手札の処理に使う）
        GameObject root2D = uiControl.GetLayer2D(UIControl.LAYER.BOTTOM).gameObject;

        dummy_Player = new GameObject();
        dummy_Player.name = "DUMMY_01";
        dummy_Player.transform.parent = root2D.transform;
        dummy_Player.transform.localPosition = new Vector3(0, -100, 0);
        dummy_Player.transform.localRotation = Quaternion.identity;
        dummy_Player.transform.localScale = Vector3.one;

        dummy_Enemy = new GameObject();
        dummy_Enemy.name = "DUMMY_02";
        dummy_Enemy.transform.parent = root2D.transform;
        dummy_Enemy.transform.localPosition = new Vector3(0, 100, 0);
        dummy_Enemy.transform.localRotation = Quaternion.identity;
        dummy_Enemy.transform.localScale = Vector3.one;

        dummy_Enemy_01 = new GameObject();
        dummy_Enemy_01.name = "DUMMY_ENEMY_02";
        dummy_Enemy_01.transform.parent = GetLayer3D(LAYER.CENTER).transform;
        dummy_Enemy_01.transform.localPosition = Vector3.zero;
        dummy_Enemy_01.transform.localRotation = Quaternion.identity;
        dummy_Enemy_01.transform.localScale = Vector3.one;

        //サウンド関連の単発データ読み込み処理
        ConnectControl.self.SetLoadSE(TCGCommon.EFFECT_ID.MAX, true);
        // Order matters: SetLoadSE queues the sound requests, LoadStart begins the download, the
        // loop waits, GetLoadSE collects the results, and ResetDic clears DownLoadManager's table.
        // Collecting before the wait would read assets that have not arrived.
        DownLoadManager.self.LoadStart();

        // Yields one frame at a time until DownLoadManager reports completion. A download that
        // never finishes keeps the coroutine waiting indefinitely.
        while (!DownLoadManager.self.GetLoadEnd()) {
            yield return null;
        }

        ConnectControl.self.GetLoadSE(TCGCommon.EFFECT_ID.MAX, true);

        // Runs after GetLoadSE has taken what it needs, so clearing the download table does not
        // lose the sound data.
        DownLoadManager.ResetDic();

        yield break;
    }
    #endregion

    /// <summary>
    /// ロード呼び出しから、セットを行いエフェクトを取得する（シーンバトルからコールが必要）
    /// </summary>
    /// <param name="eff_id_"></param>
    public void GetLoadEffect(TCGCommon.EFFECT_ID eff_id_) {

        // Only ids that are keys of effect_Resources are loaded. For any other id, start is 0, the
        // array below gets partsNum slots, and the load block is skipped.
        int start = effect_Resources.ContainsKey(eff_id_) ? 1 : 0; //エフェクトのNULLチェック
        // partsNum is the number of extra part assets registered for the id in
        // TCGCommon.effect_PartsNum, 0 when it has none.
        int partsNum = TCGCommon.effect_PartsNum.ContainsKey(eff_id_) ? TCGCommon.effect_PartsNum[eff_id_] : 0;
        string[] assetNames = new string[start + partsNum];
        if(start > 0) {
            //再生IDがあるものを必要なエフェクトリソースを以下より探し出し再生する
            for(int i = assetNames.Length - 1; i >= 0; i--) {
                // Index 0 is the effect itself and index i is part i, whose id is the effect id ×
                // 1000 + i. For an effect id of value 5 with two parts, the loop visits 5002, 5001
                // and then 5, so the parts are stored before the main effect.
                int eId_ = (i == 0) ? (int)eff_id_ : (int)eff_id_ * 1000 + i;
                TCGCommon.EFFECT_ID e_id_ = (TCGCommon.EFFECT_ID)eId_;

                //エフェクトの情報があるのでオブジェクトを設定する
                string asName = TCGCommon.effect_AssetNames[e_id_];

                // Assets are taken from DownLoadManager, so the download must have completed
                // first. A missing name in TCGCommon.effect_AssetNames throws KeyNotFoundException
                // before the fetch.
                GameObject setObj = (GameObject)DownLoadManager.self.GetGameobject(asName, DownLoadManager.ASSETTYPE.EFFECT, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
                // SetEffectResource ignores ids that are not keys of effect_Resources, null assets
                // and slots already filled. Repeated calls for the same id therefore never create
                // a second template.
                self.SetEffectResource(e_id_, setObj);
            }
        }
    }


    //==============================================================================
    //エフェクト呼び出しコール====================
    //==============================================================================

    public EffectBase StartEffect(EffectData data_, bool startF_ = true) {

        // The id must pass GetNormalEffect. Then a pooled inactive instance is reused or a new one
        // is cloned from the template, and the instance is started unless startF_ is false. Only
        // newly created instances are added to effect_List.
        TCGCommon.BattleDebugLog("EffectControl::StartEffect::" + data_.effect_id_);
        EffectBase eff_ = null;

        // Ids without an entry in TCGCommon.effect_Times are never spawned here; the else branch
        // only logs and returns null.
        if (GetNormalEffect(data_.effect_id_)) {
            //通常エフェクトに可能性がある
            
            
            eff_ = GetEffectStatck(data_.effect_id_);   //先にスタックから参照する
            // GetEffectStatck has just run above and reset updateEffectNum and notActiveEffectNum.
            // EffectStackUpdate depends on those indices further down.
            EFFECTTARGET eftarget = data_.effect_target_;
            
            //登録エフェクトがある場合実行
            if (effect_Resources.ContainsKey(data_.effect_id_)) {
                
                //リストに参照があれば呼び出す
                if (eff_ != null) {
                    //参照あり既存リストに原典を返す
                    eff_.SetEffData(data_);
                    eff_.SetEffectTarget(eftarget);
                    eff_.SetPos(data_.startObj_, data_.endObj_);
                    eff_.SetParme(data_.param_);
                    // The pooled object is activated only after its data, target, positions and
                    // parameters have been replaced, so it appears already set up for the new
                    // call.
                    eff_.gameObject.SetActive(true);
                    //参照したエフェクトをリストに戻す
                    EffectStackUpdate(eff_);
                    
                } else {
                    //参照がないので生成する
                    GameObject effect_data = GetEffectResources(data_.effect_id_);
                    // The template is null until the asset has been downloaded and stored by
                    // SetEffectResource. GetEffectScript then returns null as well, and the method
                    // returns null without creating anything.
                    effect_data = GetEffectScript(effect_data, data_.effect_id_);     //エフェクトにパーツを紐づける

                    //取得に失敗したので生成しない
                    if (effect_data == null) {
                        //リターンしない場合eff_がNULLなのでStartEffectが呼ね
                        return eff_;
                    }

                    // Instantiating the EffectBase component clones its whole GameObject. The
                    // template was hidden by SetEffectResource, so the clone starts inactive and
                    // has to be switched on here.
                    eff_ = ((UnityEngine.Object)GameObject.Instantiate(effect_data.GetComponent<EffectBase>())) as EffectBase;   //オブジェクト生成
                    eff_.gameObject.SetActive(true);
                    //EFFECTのパーツリソースを添付する
                    GameObject[] partsResource = GetEffectPartsResource(data_.effect_id_);

                    //エフェクトごとの親レイヤーを紐づける
                    eff_.transform.parent = GetParent(data_.effect_id_);
                    // The parent and the render layer both come from GetEffectLayer, which falls
                    // back to BOTTOM. SetChildLayer gives the effect and its children the layer of
                    // that root, so the camera for that layer draws it.
                    NGUITools.SetChildLayer(eff_.transform, GetObjLayer(data_.effect_id_));

                    //scaleの再紐付けを行う
                    eff_.transform.localScale = Vector3.one;

                    // The direct indexer into effect_Times cannot fail here, because
                    // GetNormalEffect has already confirmed the key. The part array comes from
                    // GetEffectPartsResource and is null for effects without parts.
                    eff_.Init(data_, partsResource, TCGCommon.effect_Times[data_.effect_id_], data_.param_);//エフェクト情報初期化

                    //prefabにリソースが見つかった場合紐付けを行う
                    if (eff_.GetEffectTex()) {
                        // The debug quad and texture are attached only to effects that ask for
                        // them. Until a debug loader has run they are null.
                        eff_.Set3DTex(res3Dobj, resTex);
                    }

                    if (eff_.GetEffectLbl()) {
                        eff_.SetLbl(resLblObj);
                    }

                    // Only instances created here enter effect_List. Reused ones are already in it
                    // and are handled by EffectStackUpdate instead.
                    EffectStackInput(data_.effect_id_, eff_);

                }
                if(eff_ != null){
                    // With startF_ false the instance is configured but not started, so the caller
                    // can adjust it before calling StartEffect on it.
                    if (startF_) {
                        eff_.StartEffect();         //指定してないか、trueの場合のみエフェクトを起動する
                    }
                } else {
                    TCGCommon.BattleDebugLog("EffectBaseが存在していません！");
                }

            }
        } else {
            //生成しない、アイテムに使われていたりする;
            TCGCommon.BattleDebugLog("StartEffect::Partsfが選択されています");
        }
        // Returns null when the id fails the gate or its template is missing. If the id passes the
        // gate but is not a key of effect_Resources, the value returned is whatever
        // GetEffectStatck found, neither configured nor started.
        return eff_;
    }

    //新スキルエフェクトスタート===================================
    //新ダメージエフェクトスタート===================================

    /// <summary>
    /// アタック用エフェクト起動情報
    /// </summary>
    /// <param name="efId_"></param>
    /// <param name="damage_"></param>
    /// <param name="startObj_"></param>
    /// <param name="endObj_"></param>
    /// <returns></returns>
    public EffectData GetAttakEffectBase(TCGCommon.EFFECT_ID efId_, int damage_, EFFECTTARGET eff_Target_, GameObject startObj_, GameObject endObj_) {
        //エフェクト初期化用
        var data_ = new EffectData();

        // Each branch of the switch below assigns DAMAGE, so the returned data gets DAMAGE as its
        // open type for every id and damage value.
        EFFECTOPEN messageSendType = EFFECTOPEN.DAMAGE;

        //各エフェクト起動設定をしておく
        switch (efId_) {
            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_001:
                //ダメージ比較
                if (damage_ < 3) {
                    messageSendType = EFFECTOPEN.DAMAGE;
                } else if (damage_ < 5) {
                    messageSendType = EFFECTOPEN.DAMAGE;
                }
                
                break;
            default:
                break;

        }

        // Replaces the empty EffectData created above with one built from the id, target,
        // endpoints and damage. The fifth argument is passed as null.
        data_ = new EffectData(efId_, eff_Target_ , startObj_, endObj_, null, damage_);
        data_.SetEffectOpen(messageSendType);

        return data_;
    }

    /// <summary>
    /// ダメージ用のエフェクトランク用のエフェクト
    /// </summary>
    /// <param name="damage_"></param>
    /// <param name="startObj_"></param>
    /// <param name="endObj_"></param>
    /// <returns></returns>
    public EffectData GetDamageEffectBase(int damage_, EFFECTTARGET eff_Target_, GameObject startObj_, GameObject endObj_) {

        //エフェクト初期化用
        var data_ = new EffectData();

        // Screen shake is enabled up front for PLAYER and ENEMY targets. The unit targets and NONE
        // only get a shake when the damage reaches 5 or more.
        bool effCheck = false;
        switch(eff_Target_) {
            case EFFECTTARGET.PLAYER:
            case EFFECTTARGET.ENEMY:
                effCheck = true;
                break;
        }

        //ダメージエフェクトを生成する
        if (damage_ < 3) {
            // The damage value picks the effect. For example, 2 gives STATUS_006, 4 gives
            // STATUS_017, and 7 falls to the last branch. Zero and negative damage also land in
            // this first branch.
            data_ = new EffectData(TCGCommon.EFFECT_ID.STATUS_006, eff_Target_, startObj_, endObj_, null, damage_);
            data_.SetEffectOpen(EFFECTOPEN.DAMAGE);
        }else if(damage_ < 5) {
            data_ = new EffectData(TCGCommon.EFFECT_ID.STATUS_017, eff_Target_, startObj_, endObj_, null, damage_);
            data_.SetEffectOpen(EFFECTOPEN.DAMAGE);
        } else {
            EffectData tmpData_ = new EffectData(TCGCommon.EFFECT_ID.STATUS_016, eff_Target_, startObj_, endObj_, null, damage_);
            tmpData_.SetEffectOpen(EFFECTOPEN.DAMAGE);
            // For damage 5 or more, STATUS_016 is started right here through self, while
            // STATUS_015 is only returned as data for the caller to start. So one call plays two
            // effects.
            self.StartEffect(tmpData_);

            data_ = new EffectData(TCGCommon.EFFECT_ID.STATUS_015, eff_Target_, startObj_, endObj_, null, damage_);
            data_.SetEffectOpen(EFFECTOPEN.DAMAGE);

            effCheck = true;
        }

        //プレイヤー対象かダメージ5以上の場合全体を画面を揺らす
        if (effCheck) {
            // For damage 6 the second argument is 0.3 + min(0.2, 0.12) = 0.42 and the third is
            // min(0.5, 0.06) = 0.06. For damage 12 they are 0.5, because 0.24 is capped to 0.2,
            // and 0.12.
            BattleData.IMAGEEFFECTDATA quake_eff_value = new BattleData.IMAGEEFFECTDATA(
                  ImageEffect.POSTEFFECT.QUAKE_WEEKLY,
                   0.3f + Mathf.Min(0.2f, 0.02f * damage_),
                   Mathf.Min(0.5f,(damage_ * 0.01f)));

            EffectControl.self.StartPostEffect(quake_eff_value);


        }

        // If the shake runs while imageEffect is unassigned, StartPostEffect drops it silently.
        // The returned data is unaffected either way.
        return data_;
    }

    //==================================================
    //ダメージ後時間を調整して処理を進める
    public float GetDamageWaitTime(BattleData.DamageData dData_) {
        // Returns 0 unless one of the branches below sets a value, so a single hit whose
        // DAMAGE_UNIT or DAMAGE_USER command flag is set adds no wait.
        float outTime = 0;

        int multi = dData_.GetMulti();
        int damage_ = dData_.GetDamage();

        if (multi == 1) {

            bool target_ = ConnectControl.self.GetCommondData(ConnectControl.COMMOND.DAMAGE_UNIT, false);
            // DAMAGE_USER is queried only when DAMAGE_UNIT is false. The wait of 0.3 applies only
            // when both flags are false.
            target_ = target_ ? target_ : ConnectControl.self.GetCommondData(ConnectControl.COMMOND.DAMAGE_USER, false);

            //発生地がユニットの場合短縮する
            if (!target_) {
                outTime = 0.3f;
            }

        } else {
            // Multi-hit waits grow with damage: 2 gives 0.1, 4 gives 0.2, and 5 or more gives 0.3.
            // Any multi value other than 1 takes this branch, 0 included.
            if (damage_ < 3) {
                outTime = 0.1f;
            } else if (damage_ < 5) {
                outTime = 0.2f;
            } else {
                outTime = 0.3f;
            }
        }

        return outTime;
    }

    /// <summary>
    /// Builds an equal shake on all three axes from the damage, scaled by 1 - rate_. For example,
    /// damage 3 with rate_ 0.25 gives 24 × 0.75 = 18, so (18, 18, 18). Damage of 5 or more gives
    /// the zero vector.
    /// </summary>
    public UnityEngine.Vector3 GetUnitQuakeVec3(BattleData.DamageData dData_, float rate_) {
        UnityEngine.Vector3 outVector = UnityEngine.Vector3.zero;

        float q = dData_.GetDamage();
        int damage_ = dData_.GetDamage();
        if (damage_ < 5) {
            q = dData_.GetDamage() * 8;
        } else {
            //ダメージが5を超えた場合は停止する
            q = 0;
        }

        outVector = UnityEngine.Vector3.one * q;

        outVector = outVector * ((1 - rate_));
        // The absolute values keep the result non-negative. rate_ 1.5 with damage 3 gives 24 ×
        // -0.5 = -12, which becomes 12 on each axis, and negative damage likewise turns positive.
        outVector.x = Mathf.Abs(outVector.x);
        outVector.y = Mathf.Abs(outVector.y);
        outVector.z = Mathf.Abs(outVector.z);


        return outVector;
    }

    //==================================================
    //エフェクトリソース等を制御するリスト
    //==================================================
    //スタックに積み上げる：エフェクト基底クラスリスト制御
    private void EffectStackInput(TCGCommon.EFFECT_ID effect_id_, EffectBase effectBase_) {

        // Newest instances go to the front. GetEffectStatck scans from the front, so among
        // inactive instances of one id the most recently created is reused first.
        effect_List.Insert(0, effectBase_);

        // Trimming runs after every insertion. It only acts once the list holds MAXEFFECT (100) or
        // more entries.
        EffectSatcKDestroy();    //誰かしらのスタックがMaxを超えたらDestroyする
    }
    //スタックを更新する
    private void EffectStackUpdate(EffectBase effectUpdate_) {
        
        // A notActiveEffectNum of -1 means GetEffectStatck saw no inactive entry below index 100,
        // so no swap is made and only the trim runs.
        if (notActiveEffectNum == -1) {
            //その参照がなければFunctionしてreturn
            EffectSatcKDestroy(1);
            return;

        } else {
            var eff_ = effect_List[notActiveEffectNum];
            effect_List[notActiveEffectNum] = effectUpdate_;
            // Swaps the entries at notActiveEffectNum and updateEffectNum. When both indices are
            // equal, as they are after a match found below index 100, the list order stays as it
            // was.
            effect_List[updateEffectNum] = eff_;
        }

        EffectSatcKDestroy(1);//誰かしらのスタックがMaxを超えたらDestroyする
    }

    //スタックエフェクトを削除する
    private void EffectSatcKDestroy(int i_ = 0) {
        //エフェクトリストの出力が最大数以上の場合処理を行う
        if (effect_List.Count >= MAXEFFECT) {
            //削除指定がスタック状態の多い場合処理を実行
            for (int i = MAXEFFECT; i < effect_List.Count; i++) {
                // Entries from index 100 upward are checked. Each time the entry at i is inactive,
                // the last entry in the list is destroyed and removed. Count is read again every
                // pass, so with 102 entries and index 100 inactive, index 101 is removed and the
                // loop ends with 101 entries.
                if (!effect_List[i].gameObject.GetActive()) {
                    GameObject.Destroy(effect_List[effect_List.Count - 1].gameObject);
                    effect_List[effect_List.Count - 1] = null;
                    // The slot is nulled before RemoveAt, and the list shrinks by one each time,
                    // which changes the loop bound for the next pass.
                    effect_List.RemoveAt(effect_List.Count - 1);
                }
            }
        }
    }
    //エフェクトリストを**************************************************************************************

    //スクリーン情報からワールド情報へ
    public Vector3 GetWorldPoint(Transform effectBase_tr_, Vector3 pos_) {
        //カメラ位置情報を所得（ポジション情報を所得）
        var target_ = this.uiControl.GetCamera2D(UIControl.LAYER.BOTTOM).WorldToViewportPoint(pos_);
        //Z情報3Dに紐付ける
        target_.z = (this.GetCarame3D(LAYER.BOTTOM).transform.localPosition.z * -1);

        //ポジションを求める
        var pos = GetCarame3D(LAYER.BOTTOM).ViewportToWorldPoint(target_);
        // pos_ goes through the 2D BOTTOM camera into viewport space. Its z becomes the negated
        // local z of the 3D BOTTOM camera, used as the distance in front of it, before converting
        // back with that 3D camera. A 3D camera at local z -1370 therefore puts the point 1370
        // units ahead. This line rebuilds the vector from its own components without changing it.
        pos = new Vector3(pos.x, pos.y, pos.z);

        return pos;
    }

    //カメラ３Ｄのスケールを取得する
    public Vector3 GetCameraScale() {
        // The result is the same on every call. Half of 60° in radians is 0.5236, whose tangent is
        // 0.5774, so mat_ = 2.2 × 0.5774 × 2 ≈ 2.540 and norm_ ≈ 0.1694. That gives nor_ ≈ 0.8306
        // and pitch_ ≈ 1.0383, and the method returns about (0.831, 1.038, 1).
        float rad_ = (60 * Mathf.Deg2Rad);
        var mat_ = (2.2f * Mathf.Tan((rad_ / 2))) * 2;

        var norm_ = mat_ / 15;//15が横幅メートル1080(WIDTH) / 72(15メートル)が1メートルの１単位

        var nor_ = (1 - norm_);
        var pitch_ = nor_ * 1.25f;
        Vector3 tmpVec = new Vector3(nor_, pitch_, 1);
        return tmpVec;
    }


    /// <summary>
    /// Finds the first inactive instance in effect_List whose GetEffectID matches. Both index
    /// fields are reset first, so values from an earlier call never leak into EffectStackUpdate.
    /// Null entries and active (playing) entries are skipped.
    /// </summary>
    private EffectBase GetEffectStatck(TCGCommon.EFFECT_ID effect_id_) {
        var eff_ = (EffectBase)null;
        updateEffectNum = -1;   //更新用数値
        notActiveEffectNum = -1;    //非アクティブ用数値

        // An empty list returns null with both indices left at -1, which sends StartEffect down
        // the creation path.
        if (effect_List.Count == 0) {
            return eff_;
        }

        //特定のエフェクトが登録されているかを判定する
        for (int i = 0; i < effect_List.Count; i++) {
            var tmpEff = effect_List[i];
            //エフェクトの参照がなければcontinue
            if (effect_List[i] == null) {
                continue;
            }

            //再生されているものに処理を通る意味はないのでcontinue
            if (tmpEff.gameObject.activeSelf) {
                continue;
            }

            //現在非アクティブな状態のものか表示可能なやつがあるか調べる
            if (updateEffectNum == -1 && i < MAXEFFECT) {
                // updateEffectNum is still -1 at this point on every pass, because the loop breaks
                // as soon as it is set. So this records each inactive index below 100 up to and
                // including the match.
                notActiveEffectNum = i;
            }

            //現在再生中のエフェクトであるか判別
            if (tmpEff.GetEffectID() != effect_id_) {
                continue;   //違えばcontinue
            } else {
                // The match is reported through updateEffectNum as well as the return value.
                // EffectStackUpdate uses that index for its swap.
                updateEffectNum = i;
                eff_ = tmpEff;
                break;
            }
        }

        return eff_;
    }

    /// <summary>
    /// Stores at most one template per id, and only for ids already listed in effect_Resources. The
    /// asset is cloned, parented under this object, hidden and given its script, so the downloaded
    /// asset itself is never modified.
    /// </summary>
    public void SetEffectResource(TCGCommon.EFFECT_ID effect_id_, GameObject obj_) {
        if (effect_Resources.ContainsKey(effect_id_) && obj_ != null && effect_Resources[effect_id_] == null) {
            TCGCommon.BattleDebugLog("SetEffectResource::" + effect_id_.ToString());
            obj_ = ((UnityEngine.Object)GameObject.Instantiate(obj_)) as GameObject;    //オブジェクト生成
            obj_.transform.parent = this.transform;
            // Hiding the template keeps it out of every camera. It also makes each Instantiate in
            // StartEffect start inactive until that method switches the clone on.
            obj_.SetActive(false);
            obj_ = GetEffectScript(obj_, effect_id_);     //エフェクトにパーツを紐づける
            effect_Resources[effect_id_] = obj_;
        }
    }
    /// <summary>
    /// Returns null both for ids that are not keys and for keys whose template has not been stored
    /// yet.
    /// </summary>
    private GameObject GetEffectResources(TCGCommon.EFFECT_ID effect_id_) {
        GameObject eff_ = null;

        if (effect_Resources.ContainsKey(effect_id_)) {
            eff_ = effect_Resources[effect_id_];
        }

        return eff_;
    }

    /// <summary>
    /// The GetComponent call assumes a stored template. For an unknown or not yet downloaded id,
    /// GetEffectResources returns null and this throws NullReferenceException.
    /// </summary>
    private EffectBase GetEffectBase(TCGCommon.EFFECT_ID effect_id_) {
        var eff_ = (EffectBase)null;        //返し値のエフェクトベース

        GameObject eff_rs = GetEffectResources(effect_id_);
        if (eff_rs.GetComponent<EffectBase>() != null) {
            eff_ = eff_rs.GetComponent<EffectBase>();
        }

        return eff_;
    }

    //パーツ群を返す
    private GameObject[] GetEffectPartsResource(TCGCommon.EFFECT_ID effect_id_) {
        //パーツを取得
        var parts_ = (GameObject[])null;
        // Effects without an entry in effect_PartsNum get a null array, not an empty one, and
        // EffectBase.Init receives that null.
        if (TCGCommon.effect_PartsNum.ContainsKey(effect_id_)) {
            parts_ = new GameObject[TCGCommon.effect_PartsNum[effect_id_]];
            //パーツの呼び出し
            for (int i = 0; i < TCGCommon.effect_PartsNum[effect_id_]; i++) {
                // Part ids follow the same scheme as GetLoadEffect: for an effect id of value 5
                // with two parts, slot 0 reads id 5001 and slot 1 reads 5002.
                int eId_ = (int)effect_id_ * 1000 + (i + 1);
                TCGCommon.EFFECT_ID e_id_ = (TCGCommon.EFFECT_ID)eId_;

                // The indexer throws KeyNotFoundException when a part id is not a key of
                // effect_Resources. A key whose part has not been downloaded yields a null slot
                // instead.
                parts_[i] = effect_Resources[e_id_];
            }
        }
        return parts_;
    }

    /// <summary>
    /// エフェクトリソースにスクリプトを当てはめて取得する
    /// </summary>
    /// <param name="obj_">エフェクトリソース参照</param>
    /// <param name="effect_id_">エフェクトID</param>
    /// <returns>取得したエフェクト参照</returns>
    private GameObject GetEffectScript(GameObject obj_, TCGCommon.EFFECT_ID effect_id_) {
        //NULLはどうしようもないので返す
        if (obj_ == null) {
            return null;
        }

        // A template that already carries an EffectBase is returned unchanged. Calling this a
        // second time, as StartEffect does for stored templates, therefore never adds a second
        // script.
        if (obj_.GetComponent<EffectBase>() != null) {
            //スクリプトが当てられた状態なので返す
            return obj_;
        }

        // Each case adds the script for its id to the template, so every clone made by Instantiate
        // carries it. Ids with no case, such as ATTACK_NORMAL_023_001 or STATUS_001_001, fall
        // through to Eff_Dummy.
        switch (effect_id_) {

            #region アタックエフェクト
            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_001:
                obj_.AddComponent<Eff_At_Normal_001>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_002:
                obj_.AddComponent<Eff_At_Normal_002>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_003:
                obj_.AddComponent<Eff_At_Normal_003>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_004:
                obj_.AddComponent<Eff_At_Normal_004>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_005:
                obj_.AddComponent<Eff_At_Normal_005>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_006:
                obj_.AddComponent<Eff_At_Normal_006>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_007:
                obj_.AddComponent<Eff_At_Normal_007>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_008:
                obj_.AddComponent<Eff_At_Normal_008>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_009:
                obj_.AddComponent<Eff_At_Normal_009>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_010:
                obj_.AddComponent<Eff_At_Normal_010>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_011:
                obj_.AddComponent<Eff_At_Normal_011>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_012:
                obj_.AddComponent<Eff_At_Normal_012>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_013:
                obj_.AddComponent<Eff_At_Normal_013>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_014:
                obj_.AddComponent<Eff_At_Normal_014>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_015:
                obj_.AddComponent<Eff_At_Normal_015>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_016:
                obj_.AddComponent<Eff_At_Normal_016>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_017:
                obj_.AddComponent<Eff_At_Normal_017>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_018:
                obj_.AddComponent<Eff_At_Normal_018>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_019:
                obj_.AddComponent<Eff_At_Normal_019>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_020:
                obj_.AddComponent<Eff_At_Normal_020>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_021:
                obj_.AddComponent<Eff_At_Normal_021>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_022:
                obj_.AddComponent<Eff_At_Normal_022>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_023:
                obj_.AddComponent<Eff_At_Normal_023>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_024:
                obj_.AddComponent<Eff_At_Normal_024>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_025:
                obj_.AddComponent<Eff_At_Normal_025>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_026:
                obj_.AddComponent<Eff_At_Normal_026>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_027:
                obj_.AddComponent<Eff_At_Normal_027>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_028:
                obj_.AddComponent<Eff_At_Normal_028>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_029:
                obj_.AddComponent<Eff_At_Normal_029>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_030:
                obj_.AddComponent<Eff_At_Normal_030>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_031:
                obj_.AddComponent<Eff_At_Normal_031>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_032:
                obj_.AddComponent<Eff_At_Normal_032>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_033:
                obj_.AddComponent<Eff_At_Normal_033>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_NORMAL_034:
                obj_.AddComponent<Eff_At_Normal_034>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_001:
                obj_.AddComponent<Eff_At_GC_001>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002:
                obj_.AddComponent<Eff_At_GC_002>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_003:
                obj_.AddComponent<Eff_At_GC_003>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_004:
                obj_.AddComponent<Eff_At_GC_004>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_005:
                obj_.AddComponent<Eff_At_GC_005>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_006:
                obj_.AddComponent<Eff_At_GC_006>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_007:
                obj_.AddComponent<Eff_At_GC_007>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_008:
                obj_.AddComponent<Eff_At_GC_008>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_009:
                obj_.AddComponent<Eff_At_GC_009>();    
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_010:
                obj_.AddComponent<Eff_At_GC_010>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_011:
                obj_.AddComponent<Eff_At_GC_011>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012:
                obj_.AddComponent<Eff_At_GC_012>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_013:
                obj_.AddComponent<Eff_At_GC_013>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014:
                obj_.AddComponent<Eff_At_GC_014>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_015:
                obj_.AddComponent<Eff_At_GC_015>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_017:
                obj_.AddComponent<Eff_At_GC_017>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_018:
                obj_.AddComponent<Eff_At_GC_018>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_019:
                obj_.AddComponent<Eff_At_GC_019>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_020:
                obj_.AddComponent<Eff_At_GC_020>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021:
                obj_.AddComponent<Eff_At_GC_021>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_022:
                obj_.AddComponent<Eff_At_GC_022>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_023:
                obj_.AddComponent<Eff_At_GC_023>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_024:
                obj_.AddComponent<Eff_At_GC_024>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_025:
                obj_.AddComponent<Eff_At_GC_025>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_026:
                obj_.AddComponent<Eff_At_GC_026>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027:
                obj_.AddComponent<Eff_At_GC_027>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_028:
                obj_.AddComponent<Eff_At_GC_028>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_029:
                obj_.AddComponent<Eff_At_GC_029>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_030:
                obj_.AddComponent<Eff_At_GC_030>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_031:
                obj_.AddComponent<Eff_At_GC_031>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_032:
                obj_.AddComponent<Eff_At_GC_032>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033:
                obj_.AddComponent<Eff_At_GC_033>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_034:
                obj_.AddComponent<Eff_At_GC_034>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_035:
                obj_.AddComponent<Eff_At_GC_035>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_036:
                obj_.AddComponent<Eff_At_GC_036>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037:
                obj_.AddComponent<Eff_At_GC_037>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_038:
                obj_.AddComponent<Eff_At_GC_038>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_039:
                obj_.AddComponent<Eff_At_GC_039>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_040:
                obj_.AddComponent<Eff_At_GC_040>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_041:
                obj_.AddComponent<Eff_At_GC_041>();
                break;
            #endregion

            #region ゲーム中ステータス系
            case TCGCommon.EFFECT_ID.STATUS_001:
                obj_.AddComponent<Eff_Sta_001>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_002:
                obj_.AddComponent<Eff_Sta_002>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_003:
                obj_.AddComponent<Eff_Sta_003>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_004:
                obj_.AddComponent<Eff_Sta_004>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_005:
                obj_.AddComponent<Eff_Sta_005>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_006:
                obj_.AddComponent<Eff_Sta_006>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_007:
                obj_.AddComponent<Eff_Sta_007>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_008:
                obj_.AddComponent<Eff_Sta_008>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_009:
                obj_.AddComponent<Eff_Sta_009>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_010:
                obj_.AddComponent<Eff_Sta_010>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_011:
                obj_.AddComponent<Eff_Sta_011>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_012:
                obj_.AddComponent<Eff_Sta_012>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_013:
                obj_.AddComponent<Eff_Sta_013>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_014:
                obj_.AddComponent<Eff_Sta_014>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_BAD_001:
                obj_.AddComponent<Eff_Sta_Bad_001>();
                break;                             

            case TCGCommon.EFFECT_ID.STATUS_BAD_002:
                obj_.AddComponent<Eff_Sta_Bad_002>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_BAD_003:
                obj_.AddComponent<Eff_Sta_Bad_003>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_BAD_004:
                obj_.AddComponent<Eff_Sta_Bad_004>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_BAD_005:
                obj_.AddComponent<Eff_Sta_Bad_005>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_015:
                obj_.AddComponent<Eff_Sta_015>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_016:
                obj_.AddComponent<Eff_Sta_016>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_017:
                obj_.AddComponent<Eff_Sta_017>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_018:
                obj_.AddComponent<Eff_Sta_018>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_019:
                obj_.AddComponent<Eff_Sta_019>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_021:
                obj_.AddComponent<Eff_Sta_021>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_022:
                obj_.AddComponent<Eff_Sta_022>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_023:
                obj_.AddComponent<Eff_Sta_023>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_024:
                obj_.AddComponent<Eff_Sta_024>();
                break;

            case TCGCommon.EFFECT_ID.STATUS_025:
                obj_.AddComponent<Eff_Sta_025>();
                break;
            #endregion

            #region キーワード系エフェクト
            case TCGCommon.EFFECT_ID.KEYWORD_001:
                obj_.AddComponent<Eff_Key_001>();
                break;

            case TCGCommon.EFFECT_ID.KEYWORD_002:
                obj_.AddComponent<Eff_Key_002>();
                break;

            case TCGCommon.EFFECT_ID.KEYWORD_003:
                obj_.AddComponent<Eff_Key_003>();
                break;

            case TCGCommon.EFFECT_ID.KEYWORD_004:
                obj_.AddComponent<Eff_Key_004>();
                break;

            case TCGCommon.EFFECT_ID.KEYWORD_005:
            //生き返りエフェクト
                obj_.AddComponent<Eff_Key_005>();
                break;
                           
            case TCGCommon.EFFECT_ID.KEYWORD_006:
                obj_.AddComponent<Eff_Key_006>();
                break;

            case TCGCommon.EFFECT_ID.KEYWORD_007:
                obj_.AddComponent<Eff_Key_007>();
                break;

            case TCGCommon.EFFECT_ID.KEYWORD_008:
                obj_.AddComponent<Eff_Key_008>();
                break;

            #endregion

            #region アピアランス用（召喚エフェクト）
            case TCGCommon.EFFECT_ID.APPEAR_UNIT_EFFECT_001:
                obj_.AddComponent<Eff_Ap_Unit_001>();
                break;
            #endregion
            #region アピアランス用（魔法エフェクト）
            case TCGCommon.EFFECT_ID.APPEAR_SPELL_EFFECT_001:
                obj_.AddComponent<Eff_Ap_Spell_001>();
                break;
            #endregion
            #region アピアランス用（Tエフェクト）
            case TCGCommon.EFFECT_ID.APPEAR_TRAP_EFFECT_001:
                obj_.AddComponent<Eff_Ap_Trap_001>();
                break;
            #endregion

            #region アピアランス用全属性化
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_001:
                obj_.AddComponent<Eff_Ap_Normal_001>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_002:
                obj_.AddComponent<Eff_Ap_Normal_002>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_003:
                obj_.AddComponent<Eff_Ap_Normal_003>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_004:
                obj_.AddComponent<Eff_Ap_Normal_004>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_005:
                obj_.AddComponent<Eff_Ap_Normal_005>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_006:
                obj_.AddComponent<Eff_Ap_Normal_006>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_007:
                obj_.AddComponent<Eff_Ap_Normal_007>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_008:
                obj_.AddComponent<Eff_Ap_Normal_008>();
                break;
          
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_009:
                obj_.AddComponent<Eff_Ap_Normal_009>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_010:
                obj_.AddComponent<Eff_Ap_Normal_010>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_011:
                obj_.AddComponent<Eff_Ap_Normal_011>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_012:
                obj_.AddComponent<Eff_Ap_Normal_012>();
                break;
            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_020:
                obj_.AddComponent<Eff_Ap_Normal_020>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_021_001:
                obj_.AddComponent<Eff_Ap_Normal_021_001>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_021_002:
                obj_.AddComponent<Eff_Ap_Normal_021_002>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_NORMAL_022:
                obj_.AddComponent<Eff_Ap_Normal_022>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_001:
                obj_.AddComponent<Eff_Ap_GC_001>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_002:
                obj_.AddComponent<Eff_Ap_GC_002>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_003:
                obj_.AddComponent<Eff_Ap_GC_003>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_004:
                obj_.AddComponent<Eff_Ap_GC_004>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_005:
                obj_.AddComponent<Eff_Ap_GC_005>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_006:
                obj_.AddComponent<Eff_Ap_GC_006>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_007:
                obj_.AddComponent<Eff_Ap_GC_007>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_008:
                obj_.AddComponent<Eff_Ap_GC_008>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_009:
                obj_.AddComponent<Eff_Ap_GC_009>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_010:
                obj_.AddComponent<Eff_Ap_GC_010>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_011:
                obj_.AddComponent<Eff_Ap_GC_011>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_012:
                obj_.AddComponent<Eff_Ap_GC_012>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_013:
                obj_.AddComponent<Eff_Ap_GC_013>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_014:
                obj_.AddComponent<Eff_Ap_GC_014>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_015:
                obj_.AddComponent<Eff_Ap_GC_015>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_016:
                obj_.AddComponent<Eff_Ap_GC_016>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_017:
                obj_.AddComponent<Eff_Ap_GC_017>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_018:
                obj_.AddComponent<Eff_Ap_GC_018>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_019:
                obj_.AddComponent<Eff_Ap_GC_019>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_020:
                obj_.AddComponent<Eff_Ap_GC_020>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_021:
                obj_.AddComponent<Eff_Ap_GC_021>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_022:
                obj_.AddComponent<Eff_Ap_GC_022>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_023:
                obj_.AddComponent<Eff_Ap_GC_023>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_024:
                obj_.AddComponent<Eff_Ap_GC_024>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_025:
                obj_.AddComponent<Eff_Ap_GC_025>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_026:
                obj_.AddComponent<Eff_Ap_GC_026>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_027:
                obj_.AddComponent<Eff_Ap_GC_027>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_028:
                obj_.AddComponent<Eff_Ap_GC_028>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_029:
                obj_.AddComponent<Eff_Ap_GC_029>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_030:
                obj_.AddComponent<Eff_Ap_GC_030>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_031:
                obj_.AddComponent<Eff_Ap_GC_031>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_032:
                obj_.AddComponent<Eff_Ap_GC_032>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_033:
                obj_.AddComponent<Eff_Ap_GC_033>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_034:
                obj_.AddComponent<Eff_Ap_GC_034>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_035:
                obj_.AddComponent<Eff_Ap_GC_035>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_036:
                obj_.AddComponent<Eff_Ap_GC_036>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_037:
                obj_.AddComponent<Eff_Ap_GC_037>();
                break;

            case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_038:
                obj_.AddComponent<Eff_Ap_GC_038>();
                break;
            #endregion
            #region 大技エフェクト
            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_001:
                obj_.AddComponent<Eff_Blank_Sp_001>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_002:
                obj_.AddComponent<Eff_Blank_Sp_002>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_003:
                obj_.AddComponent<Eff_Blank_Sp_003>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_004:
                obj_.AddComponent<Eff_Blank_Sp_004>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_005:
                obj_.AddComponent<Eff_Blank_Sp_005>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_006:
                obj_.AddComponent<Eff_Blank_Sp_006>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_007:
                obj_.AddComponent<Eff_Blank_Sp_007>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_011:
                obj_.AddComponent<Eff_Blank_Sp_011>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_012:
                obj_.AddComponent<Eff_Blank_Sp_012>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_013:
                obj_.AddComponent<Eff_Blank_Sp_013>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_014:
                obj_.AddComponent<Eff_Blank_Sp_014>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_015:
                obj_.AddComponent<Eff_Blank_Sp_015>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_016:
                obj_.AddComponent<Eff_Blank_Sp_016>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_017:
                obj_.AddComponent<Eff_Blank_Sp_017>();
                break;

            case TCGCommon.EFFECT_ID.BLANK_SPECIAL_018:
                obj_.AddComponent<Eff_Blank_Sp_018>();
                break;
            #endregion


            #region ソウルバースト
            case TCGCommon.EFFECT_ID.SOUL_LAPIS_01:
                obj_.AddComponent<Eff_Soul_Lapis_001>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_LAPIS_02:
                obj_.AddComponent<Eff_Soul_Lapis_002>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_LAPIS_03:
                obj_.AddComponent<Eff_Soul_Lapis_003>();
                break;           

            case TCGCommon.EFFECT_ID.SOUL_UNION_01:
                obj_.AddComponent<Eff_Soul_Union_001>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_UNION_02:
                obj_.AddComponent<Eff_Soul_Union_002>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_UNION_03:
                obj_.AddComponent<Eff_Soul_Union_003>();
                break;            

            case TCGCommon.EFFECT_ID.SOUL_TAOSIN_01:
                obj_.AddComponent<Eff_Soul_Taosin_001>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_TAOSIN_02:
                obj_.AddComponent<Eff_Soul_Taosin_002>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_TAOSIN_03:
                obj_.AddComponent<Eff_Soul_Taosin_003>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_MAGNA_01:
                obj_.AddComponent<Eff_Soul_Magna_001>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_MAGNA_02:
                obj_.AddComponent<Eff_Soul_Magna_002>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_MAGNA_03:
                obj_.AddComponent<Eff_Soul_Magna_003>();
                break;


            case TCGCommon.EFFECT_ID.SOUL_SHEDO_01:
                obj_.AddComponent<Eff_Soul_Shedo_001>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_SHEDO_02:
                obj_.AddComponent<Eff_Soul_Shedo_002>();
                break;

            case TCGCommon.EFFECT_ID.SOUL_SHEDO_03:
                obj_.AddComponent<Eff_Soul_Shedo_003>();
                break;
            #endregion

            #region サポートエフェクト
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_001:
                obj_.AddComponent<Eff_At_Spell_001>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_002:
                obj_.AddComponent<Eff_At_Spell_002>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_003:
                obj_.AddComponent<Eff_At_Spell_003>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_004:
                obj_.AddComponent<Eff_At_Spell_004>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_005:
                obj_.AddComponent<Eff_At_Spell_005>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_006:
                obj_.AddComponent<Eff_At_Spell_006>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_007:
                obj_.AddComponent<Eff_At_Spell_007>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_008:
                obj_.AddComponent<Eff_At_Spell_008>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_009:
                obj_.AddComponent<Eff_At_Spell_009>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_010:
                obj_.AddComponent<Eff_At_Spell_010>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_011:
                obj_.AddComponent<Eff_At_Spell_011>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_012:
                obj_.AddComponent<Eff_At_Spell_012>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_013:
                obj_.AddComponent<Eff_At_Spell_013>();
                break;

            case TCGCommon.EFFECT_ID.ATTACK_SPELL_014:
                obj_.AddComponent<Eff_At_Spell_014>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_015:
                obj_.AddComponent<Eff_At_Spell_015>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_016:
                obj_.AddComponent<Eff_At_Spell_016>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_017:
                obj_.AddComponent<Eff_At_Spell_017>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_018:
                obj_.AddComponent<Eff_At_Spell_018>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_019:
                obj_.AddComponent<Eff_At_Spell_019>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_020:
                obj_.AddComponent<Eff_At_Spell_020>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_021:
                obj_.AddComponent<Eff_At_Spell_021>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_022:
                obj_.AddComponent<Eff_At_Spell_022>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_023:
                obj_.AddComponent<Eff_At_Spell_023>();
                break;
            case TCGCommon.EFFECT_ID.ATTACK_SPELL_024:
                obj_.AddComponent<Eff_At_Spell_024>();
                break;


            #endregion

            #region 暫定ソウルレベルエフェクト
            case TCGCommon.EFFECT_ID.SOUL_LV1:
                obj_.AddComponent<Eff_Soul_Lv1>();
                break;


            case TCGCommon.EFFECT_ID.SOUL_LV2:
                obj_.AddComponent<Eff_Soul_Lv2>();
                break;


            case TCGCommon.EFFECT_ID.SOUL_LV3:
                obj_.AddComponent<Eff_Soul_Lv3>();
                break;
            #endregion
            default:
                // Ids that reach this default still get a component derived from EffectBase, so
                // StartEffect's GetComponent<EffectBase>() finds one for them too.
                obj_.AddComponent<Eff_Dummy>();
                break;
        }
        return obj_;
    }

    //エフェクトの更新処理を行う
    public void UpdateEffectResource(TCGCommon.EFFECT_ID id_, GameObject obj_) {
        // Unlike SetEffectResource, this overwrites a stored template without cloning, hiding or
        // adding a script. A replacement that lacks EffectBase only gets one when StartEffect
        // later passes it through GetEffectScript.
        if (obj_ != null && effect_Resources.ContainsKey(id_)) {
            TCGCommon.BattleDebugLog("UpdateEffectResource::" + id_.ToString() + "\nUpdateEffectResource::" + effect_Resources[id_].name + "\nUpdateEffectResource::" + obj_.name);
            effect_Resources[id_] = obj_;
        }
    }

    /// <summary>
    /// Being listed in TCGCommon.effect_Times is the only test. StartEffect uses it as its gate and
    /// relies on it when it reads the effect's duration.
    /// </summary>
    public bool GetNormalEffect(TCGCommon.EFFECT_ID id_) {
        bool isNormalEffect = TCGCommon.effect_Times.ContainsKey(id_);

        return isNormalEffect;
    }

    /// <summary>
    /// エフェクト生成地点を返す
    /// </summary>
    /// <param name="effe_id_"></param>
    /// <returns></returns>
    public Transform GetParent(TCGCommon.EFFECT_ID effe_id_, LAYER sendLayer_ = LAYER.MAX)
    {
        // LAYER.MAX, the default, means the parent layer registered for the effect id. Any other
        // value overrides it, so a caller can place an effect under a layer root other than its
        // registered one.
        var tmp = (Transform)null;

        //送られた指定が間違いの場合通常処理
        var checkLayer_ = (sendLayer_ == LAYER.MAX) ? GetEffectLayer(effe_id_) : sendLayer_;

        tmp = GetLayer3D(checkLayer_);

        return tmp;
    }

    /// <summary>
    /// エフェクトの設置レイヤーと特定カメラに写るように設定する
    /// </summary>
    /// <param name="effe_id_">エフェクトのレイヤー</param>
    /// <returns></returns>
    public int GetObjLayer(TCGCommon.EFFECT_ID effe_id_, LAYER sendLayer_ = LAYER.MAX)
    {
        //初期化
        var checkLayer_ = (sendLayer_ == LAYER.MAX) ? GetEffectLayer(effe_id_) : sendLayer_;
        int out_ = 0;

        // Returns the Unity layer number of the chosen layer root's GameObject. StartEffect
        // applies it to every child so the matching camera renders them.
        out_ = this.GetLayer3D(checkLayer_).gameObject.layer;

        return out_;
    }

    /// <summary>
    /// エフェクトの親設定を行う所得エフェクトが存在しない場合はボーデム
    /// </summary>
    /// <param name="effe_id_"></param>
    /// <returns></returns>
    public LAYER GetEffectLayer(TCGCommon.EFFECT_ID effe_id_)
    {
        //エフェクトのIDからレイヤーを参照してくる
        var id_ = (TCGCommon.effect_PartParent.ContainsKey(effe_id_)) ? TCGCommon.effect_PartParent[effe_id_] : LAYER.BOTTOM;
        
        // Ids missing from TCGCommon.effect_PartParent fall back to BOTTOM. For them, GetParent
        // and GetObjLayer pick the bottom root and its layer.
        return id_;
    }

    //デバッグ用　現在生成されているリストをデバックボードに出力
    public void DebugEffectList() {

        // NODATA is logged whenever createEffectMax is 0, and the list is still printed
        // afterwards.
        if (createEffectMax == 0) {
            TCGCommon.BattleDebugLog("DebugEffectList::NODATA");
        }

        string vouchStr = string.Empty;
        for (int i = 0; i < effect_List.Count; i++) {
            // Each line is the object name plus a two-digit index, so entry 3 named Eff_A prints
            // as Eff_A_03. A null entry would throw here on .name.
            vouchStr = vouchStr + effect_List[i].name + "_" + i.ToString("D2") + "\n";
        }

        TCGCommon.BattleDebugLog("DebugEffectList::\n" + vouchStr);
    }

    #region イージング関連;
    /// <summary>
    /// イージング関連の列挙
    /// </summary>
    public enum EASING
    {
        Quadratic_IN = 0,
        Quadratic_OUT = 1,
        Quartic_IN = 2,
        Quartic_OUT = 3,
        Quartic_IN_OUT = 4,
        Exponential_IN = 5,
        Exponential_OUT = 6,
        /// <summary>
        /// SIN has no case in GetEasing, so asking for it falls out of the switch and returns 0.
        /// </summary>
        SIN = 7,
    }

    /// <summary>
    /// end_ is the total change added to start_, not the final value, and endTime_ must be
    /// positive. With 0 the float division yields NaN or infinity. Every case except
    /// Exponential_OUT clamps nowTime_ to endTime_ first, which caps the result at start_ + end_.
    /// </summary>
    public float GetEasing(EASING easing_, float start_, float end_, float nowTime_, float endTime_) {
        float output = 0;

        switch (easing_) {
            //quadratic
            case EASING.Quadratic_IN:
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;

                float tmp_vit4_1;
                float Q_in_tmp;

                tmp_vit4_1 = nowTime_ / endTime_;
                Q_in_tmp = (tmp_vit4_1 * tmp_vit4_1);

                // With start 0, change 10 and time 0.5 of 1, t = 0.5 and the result is 10 × 0.25 =
                // 2.5. The curve starts slowly and speeds up.
                output = end_ * (Q_in_tmp) + start_;
                break;

            //quadratic      
            case EASING.Quadratic_OUT:
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;

                float tmp_vit4_2;
                float Q_out_tmp;

                tmp_vit4_2 = nowTime_ / endTime_;
                Q_out_tmp = tmp_vit4_2 * (tmp_vit4_2 - 2);

                // Same inputs: 0.5 × (0.5 - 2) = -0.75, and -10 × -0.75 = 7.5, so this curve moves
                // fast first and slows near the end.
                output = -end_ * (Q_out_tmp) + start_;
                break;

            //Quartic
            case EASING.Quartic_IN:
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;
                float tmp_vitQIn_1;
                float qIn_tmp;

                tmp_vitQIn_1 = nowTime_ / endTime_;
                qIn_tmp = (tmp_vitQIn_1 * tmp_vitQIn_1 * tmp_vitQIn_1 * tmp_vitQIn_1);

                // Same inputs: 0.5 to the fourth power is 0.0625, so the result is 0.625, well
                // behind the quadratic 2.5.
                output = end_ * (qIn_tmp) + start_;
                break;

            //Quartic
            case EASING.Quartic_OUT:
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;
                float tmp_vitQOut_1;
                float qOut_tmp_1;
                float qOut_tmp_2;

                tmp_vitQOut_1 = nowTime_ / endTime_;
                qOut_tmp_1 = tmp_vitQOut_1 - 1;
                qOut_tmp_2 = (qOut_tmp_1 * qOut_tmp_1 * qOut_tmp_1 * qOut_tmp_1) - 1;


                // Same inputs: (0.5 - 1)^4 - 1 = -0.9375, so the result is -10 × -0.9375 = 9.375.
                output = -end_ * (qOut_tmp_2) + start_;
                break;

            //Quartic
            case EASING.Quartic_IN_OUT:
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;
                // Time is measured against half the duration. For time 0.25 of 1, t = 0.5 and the
                // first half gives 5 × 0.0625 = 0.3125. For time 0.75, t = 1.5 becomes -0.5 and
                // the result is -5 × (0.0625 - 2) = 9.6875.
                float tmp_vitQInOut = nowTime_ / (endTime_ / 2);
                if (tmp_vitQInOut < 1) {
                    output = (end_ / 2) * (Mathf.Pow(tmp_vitQInOut, 4)) + start_;
                } else {
                    tmp_vitQInOut -= 2;

                    output = -end_ / 2 * (Mathf.Pow(tmp_vitQInOut, 4) - 2) + start_;
                }
                break;


            case EASING.Exponential_IN:
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;

                // At time 0 this gives start_ + end_ / 1024 rather than exactly start_; at the end
                // it gives start_ + end_. For change 10, that is about 0.0098 at the start.
                output = end_ * (Mathf.Pow(2, 10 * ((nowTime_ / endTime_) - 1))) + start_;
                break;


            case EASING.Exponential_OUT:
                // For time 0.5 of 1 with change 10 this is 10 × (1 - 1/32) = 9.6875. Left alone at
                // time 1 the formula would give 10 × (1 - 1/1024) ≈ 9.990, so the following line
                // replaces that value.
                float out_data = end_ * (-(Mathf.Pow(2, -10 * (nowTime_ / endTime_))) + 1) + start_;
                // At or past endTime_ this returns start_ + end_ exactly.
                output = (nowTime_ >= endTime_) ? start_ + end_ : out_data;
                break;

        }

        return output;
    }


    //ポストエフェクトをセットする
    public void StartPostEffect(BattleData.IMAGEEFFECTDATA imageEffectData_) {
        // Without an assigned ImageEffect the request is dropped silently. Both the damage shake
        // and the context-menu test go through here.
        if (imageEffect != null) {

            imageEffect.StartEffect(imageEffectData_);
        }
    }

    //カメラ制御========================================================================
    //レンダーテクスチャ制御用
    public void SetRenderTexture() {
        if (renderTexture == null) {
            return;
        }//参照できる基底テクスチャがあるのか

        // Activates the POST_EFFECT camera and points the five other 3D cameras and the five
        // listed 2D cameras at the one shared texture. The POST_EFFECT camera itself is switched
        // on but not redirected.
        GetCarame3D(LAYER.POST_EFFECT).gameObject.SetActive(true);
        GetCarame3D(LAYER.TAP_EFFECT).targetTexture = this.renderTexture;
        GetCarame3D(LAYER.TOP).targetTexture = this.renderTexture;
        GetCarame3D(LAYER.CENTER).targetTexture = this.renderTexture;
        GetCarame3D(LAYER.BOTTOM).targetTexture = this.renderTexture;
        GetCarame3D(LAYER.BG_3D).targetTexture = this.renderTexture;

        GetCarame2D(UIControl.LAYER.TOP).targetTexture = this.renderTexture;
        GetCarame2D(UIControl.LAYER.CENTER).targetTexture = this.renderTexture;
        GetCarame2D(UIControl.LAYER.BOTTOM).targetTexture = this.renderTexture;
        GetCarame2D(UIControl.LAYER.UNDERLINE).targetTexture = this.renderTexture;
        GetCarame2D(UIControl.LAYER.BG_2D).targetTexture = this.renderTexture;
    }

    public void ResetRenderTexture() {
        if (renderTexture == null) {
            return;
        }//参照できる基底テクスチャがあるのか

        // Reverses SetRenderTexture exactly: the POST_EFFECT camera is disabled and the same ten
        // cameras get a null target again. With a null target a camera renders to the screen
        // instead.
        GetCarame3D(LAYER.POST_EFFECT).gameObject.SetActive(false);//ポストエフェクトは無効
        GetCarame3D(LAYER.TAP_EFFECT).targetTexture = null;
        GetCarame3D(LAYER.TOP).targetTexture = null;
        GetCarame3D(LAYER.CENTER).targetTexture = null;
        GetCarame3D(LAYER.BOTTOM).targetTexture = null;
        GetCarame3D(LAYER.BG_3D).targetTexture = null;


        GetCarame2D(UIControl.LAYER.TOP).targetTexture = null;
        GetCarame2D(UIControl.LAYER.CENTER).targetTexture = null;
        GetCarame2D(UIControl.LAYER.BOTTOM).targetTexture = null;
        GetCarame2D(UIControl.LAYER.UNDERLINE).targetTexture = null;
        GetCarame2D(UIControl.LAYER.BG_2D).targetTexture = null;
    }





    //レンダーテクスチャ関連ここまで====================================================
    public UnityEngine.RenderTexture GetRenderTexture() {
        // Returns null when the device has no render-texture support and nothing was serialized,
        // or after OnDestroy_Data, so callers have to check it.
        return this.renderTexture;    
    }




    #endregion

    #region コンテキストメニュー
    //デバッグ開始誘発コール=============================================
    [ContextMenu("TEST::PLAYER_DAMAGE")]

    private void text_PLAYER_DAMAGE() {
        // Available from the component's context menu in the Inspector. It starts a QUAKE
        // post-effect with fixed arguments 0.2 and 0.05, independent of any damage value.
        BattleData.IMAGEEFFECTDATA user_asset_eff_value = new BattleData.IMAGEEFFECTDATA(
            ImageEffect.POSTEFFECT.QUAKE,
                    0.2f,
                    0.05f);
        StartPostEffect(user_asset_eff_value);
    }
    #endregion

    #region サモンポジション探査処理

    /// <summary>
    /// 召喚位置求めるための関数
    /// </summary>
    /// <param name="callBack_"></param>
    /// <param name="id_"></param>
    /// <param name="effectObj_"></param>
    /// <param name="cdid_"></param>
    public void GetSummonMoveCor(SummonWaitAction callBack_, TCGCommon.EFFECT_ID id_, GameObject effectObj_, long cdid_) {
        // Pure forwarding: the callback, effect id, effect object and card id go to
        // EffectSummonControl unchanged. summonControl has to be assigned beforehand.
        summonControl.StartSummonMove(callBack_, id_, effectObj_, cdid_);

    }




    /// <summary>
    /// エフェクトの上下左右移動を行う
    /// </summary>
    public enum EFFECTAPPEARMOVE
    {
        NONE = 0,
        NORMAL_FADE_IN_01 = 1,
        NORMAL_FADE_IN_02 = 2,
        GAMECHANGER_02 = 3,

        MAX = 4,
    }

    #endregion

    /// <summary>
    /// エフェクトの処理関わる座標の認識IDを振っている
    /// </summary>
    public enum EFFECTTARGET
    {
        /// <summary>
        /// GetDamageEffectBase treats PLAYER and ENEMY as always shaking the screen, while the unit
        /// targets only shake at 5 or more damage.
        /// </summary>
        NONE = 0,                       //指定しない
        PLAYER = 1,                     //プレイヤー自信
        PLAYER_UNIT = 2,                //プレイヤーのユニット
        ENEMY = 3,                      //相手自信
        ENEMY_UNIT = 4,                 //相手ユニット
    
    }

    /// <summary>
    /// クライアントサイドでのエフェクト
    /// </summary>
    public enum EFFECT_CLIENT
    {
        /// <summary>
        /// Every value from 0 to 18 has an entry in each of the four client dictionaries above. MAX
        /// (19) has none, so passing it to StartClientEffect or GetClientTime throws
        /// KeyNotFoundException.
        /// </summary>
        COINTOSS            = 0,
        TAPEFFECT           = 1,        //タップ
        TAPEFFECT_FLASH     = 2,        //タップ_マジックフラッシュ
        TAPEFFECT_ALWAYS    = 3,        //タップのみ
        OH_MEMORY           = 4,        //マリガン
        OH_SWITCH           = 5,        //サイド
        BATTLE_END_PLAYER = 6,          //バトル終了自分用
        BATTLE_END_ENEMY = 7,          //バトル終了相手用
        TRAP_ALWAYS_PLAYER = 8,          //トラップたたききアラート自分用
        TRAP_ALWAYS_ENEMY = 9,          //トラップたたききアラート相手用
        TRAP_FLASH_PLAYER = 10,          //トラップマジックフラッシュ自分用
        TRAP_FLASH_ENEMY = 11,          //トラップマジックフラッシュ相手用
        SOUL_FLASH_PLAYER = 12,          //ソウルバーストマジックフラッシュ自分用
        SOUL_FLASH_ENEMY = 13,          //ソウルバーストマジックフラッシュ相手用

        BARRIER = 14,       //バリア

        UNITLINE = 15,      //ユニットライン

        SOUL_FLASH_MAIN = 16, //ソウルバーストマジックフラッシュすね上
        SOUL_FLASH_SUB_PLAYER = 17, //ソウルバーストマジックフラッシュすね上
        SOUL_FLASH_SUB_ENEMY = 18, //ソウルバーストマジックフラッシュすね上

       
        MAX = 19,



    }

    /// <summary>
    /// ゲームエフェクトのレイヤー詳細（プレイヤー設定、引数レイヤー設定、カメラ追従）
    /// </summary>
    public enum LAYER
    {
        /// <summary>
        /// Values 0 to 5 double as indices into Layer3D and camera3D. MAX is both their array size
        /// and the "not specified" sentinel in GetParent and GetObjLayer, and it must never be
        /// passed to GetLayer3D or GetCarame3D directly.
        /// </summary>
        POST_EFFECT =   0,  //ポストエフェクト用カメラ
        TAP_EFFECT  =   1,  //タップ用エフェクト

        TOP         =   2,  //バトルの最上レイヤー
        CENTER      =   3,  //バトルの中心レイヤー
        BOTTOM      =   4,  //バトルの最背面レイヤー

        BG_3D       =   5,

        MAX         =   6,  //指定なし
    }

    /// <summary>
    /// エフェクト上げるだけ上げるテスト中
    /// </summary>
    public enum EFFECTOPEN
    {
        /// <summary>
        /// Within this class only DAMAGE is ever assigned, through SetEffectOpen in the two damage
        /// builders.
        /// </summary>
        NONE    = 0,    //エフェクト起動有無
        DAMAGE  = 1,    //ダメージ
        SKILL   = 2,    //スキル、エアリア
        APPEAR  = 3,    //登場
        STATUS  = 4,    //ステータス系
    }

}

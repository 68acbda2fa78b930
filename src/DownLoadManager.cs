/*
 * Downloads asset bundles by name and keeps the first loaded asset of each bundle in a dictionary,
 * so callers can later fetch it by type. Callers register names with SetResource or
 * SetResourceVoice, which store a composed key with a null value. LoadStart then runs the
 * LoadResouce_ coroutine, which builds a URL for every null entry and queues it on the sibling
 * AssetBundleControl. A completion callback writes the asset back under the same key, and the
 * coroutine ends once every callback has counted down. The getters compose the same key from the
 * same arguments. A failure raises a static error flag that blocks new entries and new loads, and
 * _ResetDic clears the dictionary and stops any running load.
 */
using System.Collections.Generic;
using UnityEngine;

public class DownLoadManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. ResetDic and LoadAssetTextureCoroutine go through it,
    /// so they need a live instance.
    /// </summary>
    public static DownLoadManager self;
    /// <summary>
    /// Keys are names composed by GetAssetName. A null value means the asset still has to be
    /// downloaded, a loaded value is the cached asset, and the string "ERROR" marks an entry of
    /// unknown type.
    /// </summary>
    private Dictionary<string, object> LoadResouceDic = new Dictionary<string, object>();
    /// <summary>
    /// Stored only for ASSETTYPE.MAX entries. Because the loader only fetches null values, these
    /// entries are never requested.
    /// </summary>
    private const string errorName_ = "ERROR";

    /// <summary>
    /// Static, so it is shared by every instance and outlives any single one. Download failures set
    /// it, and while it is set AddResource and LoadStart do nothing until resetError is called.
    /// </summary>
    public static bool _error;
    /// <summary>
    /// メソッド内でエラーが起きたらこのフラグをオンにして
    /// その後処理を飛ばすようにする
    /// </summary>
    public static bool isError()
    {
        return _error;
    }
    public static void resetError()
    {
        _error = false;
    }
    [SerializeField]
    Coroutine loadResCoroutine;
    /// <summary>
    /// Looked up in Awake among the children of this object's parent, so the component needs a
    /// parent transform.
    /// </summary>
    AssetBundleControl assetBundleControl;
    /// <summary>
    /// Overwritten by every completed download, so it holds the container that finished last.
    /// SaveAssetData keeps that container.
    /// </summary>
    AssetBundleContainer downloadContainer;
    /// <summary>
    /// The container kept by SaveAssetData until RemoveAssetData queues it for unloading again.
    /// </summary>
    AssetBundleContainer saveContainer;
    [SerializeField]
    int debug_DicSize;
    [SerializeField]
    float sin;

    void Awake()
    {
        // Statics survive the destruction of an earlier instance, so the error flag is cleared
        // here before this instance starts.
        resetError();
        LoadResouceDic.Clear();
        loadResCoroutine = null;
        // Resolves to the first DownLoadManager on this GameObject.
        self = gameObject.GetComponent<DownLoadManager>();
        assetBundleControl = transform.parent.GetComponentInChildren<AssetBundleControl>();
        sin = 0;
    }

    void Start()
    {
    }


    #region ぼかしテクスチャ
    [SerializeField]
    private Dictionary<BtnBase.BUTTONSIZE, Texture> buttonBlurTexDic = new Dictionary<BtnBase.BUTTONSIZE, Texture>()
    {
        {BtnBase.BUTTONSIZE.S,null},
        {BtnBase.BUTTONSIZE.M,null},
        {BtnBase.BUTTONSIZE.L,null},
        {BtnBase.BUTTONSIZE.HEADER,null},
    };
    /// <summary>
    /// Returns null both for sizes missing from the dictionary and for sizes whose texture has not
    /// been assigned.
    /// </summary>
    public Texture GetButtonBlur(BtnBase.BUTTONSIZE size_)
    {
        Texture ret = null;
        if (buttonBlurTexDic.ContainsKey(size_))
        {
            ret = buttonBlurTexDic[size_];
        }

        return ret;
    }
    #endregion


    void OnDestroy()
    {
        // After destruction the static ResetDic becomes a no-op instead of touching this object.
        self = null;
        LoadResouceDic.Clear();
    }
    /// <summary>
    /// リソース読み込み
    /// </summary>
    System.Collections.IEnumerator LoadResouce_()
    {
        // Counts downloads that were queued but have not called back with DONE yet; the wait at
        // the end of this coroutine depends on it.
        load_count = 0;
        // Takes a snapshot of the keys, because the callbacks assign values or clear the
        // dictionary while this loop is still enumerating.
        List <string> keyList_ = new List<string>(LoadResouceDic.Keys);
        DebugControl.AddDebugString("DownLoadManager keyList_.Count: " + keyList_.Count);
        foreach (string key_ in keyList_)
        {
            // Picks the folder from the key's first two characters; for example, "cd_b_s_100" is a
            // CARD and gives "card/".
            string assetKey = GetKey(key_);
            // Only entries that were never loaded are fetched. Entries that are already loaded,
            // and "ERROR" entries, are skipped.
            if (LoadResouceDic[key_] == null)
            {
                string assetUrl = UserConfig.html_base + "res/assetbundles/" + assetKey + UserConfig.assetBundle;
                // For example, the key "cd_b_s_100" gives html_base + "res/assetbundles/card/" +
                // UserConfig.assetBundle + "cd_b_s_100.unitydata".
                string assetName = assetUrl + key_ + ".unitydata";
                UnityEngine.Debug.Log(StringHelper.Orange(assetName));
                DebugControl.AddDebugString("DownLoadManager: " + assetName);

                //アセットを読み込んだ時のコールバック処理
                AssetBundleCallback acb = (AssetBundleCallbackStatus stat, ref AssetBundleContainer container) =>
                {
                    switch(stat)
                    {
                        case AssetBundleCallbackStatus.INIT:
                            DebugControl.AddDebugString("Download INIT: " + container.url);
                            break;
                        case AssetBundleCallbackStatus.START:
                            DebugControl.AddDebugString("Download START: " + container.url);
                            break;
                        case AssetBundleCallbackStatus.DONE:
                            DebugControl.AddDebugString("Download DONE: " + container.url);
                            // The key given to RegisterDownloadQueue as its last argument is read
                            // back here and used as the dictionary key to fill.
                            string k_ = (string)container.userObject;
                            Object[] res = null;
                            try
                            {
                                // Loads every asset in the bundle, but only the first one becomes
                                // the cached value, unless a prefab is substituted below.
                                res = container.assetBundle.LoadAllAssets();
                            }
                            catch(System.Exception ex)
                            {
                                Debug.LogError(ex);
                                DebugControl.AddDebugString("Download EXCEPTION: " + ex);
                                // Raises the error flag and clears the dictionary. _ResetDic also
                                // stops the coroutine, so the count that is never decremented
                                // cannot leave the loop waiting.
                                _error = true;
                                _ResetDic();
                            }
                            // Returns from the callback only, leaving this entry unfilled.
                            if (res == null) return;

                            Object obj_ = res[0];

                            //エフェクトアセットの場合にはprefabがシェーダー付きでないと再生されないのでチェックしシェーダーを入れ替える
                            GameObject effectGo = null;
                            // For effects and battle maps, the first asset whose name contains
                            // ".prefab" is loaded as a GameObject. Its renderers get their shaders
                            // looked up again, and that prefab is cached instead of res[0].
                            if (GetAssetType(k_) == ASSETTYPE.EFFECT || GetAssetType(k_) == ASSETTYPE.BATTLEMAP)
                            {
                                string[] assets_names = container.assetBundle.GetAllAssetNames();
                                foreach (string assetName_ in assets_names)
                                {
                                    Debug.Log(assetName_);
                                    if (assetName_.Contains(".prefab"))
                                    {
                                        try
                                        {
                                            effectGo = (GameObject)container.assetBundle.LoadAsset(assetName_);
                                        }
                                        catch (System.Exception ex)
                                        {
                                            Debug.LogError(ex);
                                            DebugControl.AddDebugString("Download EXCEPTION: " + ex);
                                            _error = true;
                                            _ResetDic();
                                        }
                                        ReplaceShaderInPrefab(effectGo);
                                        // Only the first prefab found is used.
                                        break;
                                    }
                                }
                            }

                            downloadContainer = container;

                            // Sound bundles are not put on the unload list here; the comment says
                            // they are unloaded when playback ends.
                            if (GetAssetType(k_) != ASSETTYPE.SE //サウンドデータの場合には再生終了時にアンロードするのでここでの読み込みはしない
                                && GetAssetType(k_) != ASSETTYPE.BGM
                                && GetAssetType(k_) != ASSETTYPE.VOICE
                                )
                            {
                                assetBundleControl.AddUnloadList(downloadContainer);
                            }
                            // Filling the entry with a non-null value also keeps a later LoadStart
                            // from downloading it again.
                            LoadResouceDic[k_] = (effectGo == null) ? obj_ : effectGo;
                            // When the last pending callback arrives the count reaches zero and
                            // the wait loop below ends.
                            load_count--;
                            break;
                        case AssetBundleCallbackStatus.ERROR:
                            DebugControl.AddDebugString("Download ERROR: " + container.url);
                            Debug.Log("アセット読み込みエラー");
                            // Same handling as an exception: the error flag is raised, and the
                            // reset clears all entries and stops the coroutine.
                            _error = true;
                            _ResetDic();
                            break;
                    }
                };
                // Incremented before registering, so a callback that arrives during
                // RegisterDownloadQueue cannot drive the count down ahead of its own increment.
                load_count++;

                assetBundleControl.RegisterDownloadQueue(assetName, UpdateQueueManager.PRIORITY.FILE, acb, key_);
                
                // In debug mode each registration waits one frame; otherwise the whole queue is
                // registered within a single frame.
                if ( UserConfig.Util_DebugMode() ) yield return null;
            }

        }
        // Waits frame by frame until every DONE callback has arrived. Errors end the coroutine
        // through StopCoroutine instead.
        while (load_count > 0)
        {
            yield return null;
        }

        // Clearing the handle is what makes GetLoadEnd report true and lets LoadStart begin a new
        // run.
        loadResCoroutine = null;
        DebugControl.AddDebugString("DownLoadManager load complete");
    }

    #region リソースセット
    /// <summary>
    /// Ignored while the error flag is set. For a duplicate key the first value is kept and the new
    /// one is dropped.
    /// </summary>
    private void AddResource(string resName_ = "", object obj_ = null)
    {
        if (isError())
        {
            return;
        }

        if ( !LoadResouceDic.ContainsKey(resName_) )
        {
            LoadResouceDic.Add(resName_, obj_);
        }
        else
        {
            Debug.Log("すでに同じデータが入っています::" + resName_);
        }

    }
    #endregion

    /// <summary>
    /// リソースの読み込みを開始する
    /// </summary>
    public void LoadStart()
    {
        // Only one run at a time. Calls made during a run are ignored, so names added after its
        // key snapshot stay null until a later LoadStart.
        if ( loadResCoroutine == null
            && !isError())
        {
            loadResCoroutine = StartCoroutine(LoadResouce_());

        }
    }

    //アセットのプレハブの中にあるマテリアルにシェーダーを当てる
    private void ReplaceShaderInPrefab(GameObject go)
    {
        Renderer[] items = go.GetComponentsInChildren<Renderer>();
        foreach (Renderer item in items)
        {
            if (item.sharedMaterial != null)
            {
                // Looks up the shader of the same name available at run time and assigns it back.
                // Because sharedMaterial is changed, every renderer using that material is
                // affected.
                Shader shader = Shader.Find(item.sharedMaterial.shader.name);
                item.sharedMaterial.shader = shader;
            }
        }
    }

    /// <summary>
    /// Resorceのセット
    /// </summary>
    public void SetResource(string resName_
        , ASSETTYPE type_
        , SIZE size_ = SIZE.MAX
        , PLACE place_ = PLACE.MAX
        , VOICE voice_ = VOICE.MAX
        )
    {
        // Builds the key the same way as GetGameobject and GetTexture, so calls with the same
        // arguments meet on the same entry.
        string resourcesName = GetAssetName(resName_, type_, size_, place_, voice_);
        AddResource(resourcesName, GetErrorObj(resName_, type_, size_, place_, voice_));
    }

    /// <summary>
    /// Resorceのセット
    /// </summary>
    public void SetResourceVoice(string resName_
        , VOICE voice_ = VOICE.MAX
        )
    {
        // The key becomes "v_" + name + the voice suffix, so voice_ must be one of the seven
        // mapped values; voiceDic has no entry for VOICE.MAX.
        ASSETTYPE type_ = ASSETTYPE.VOICE;
        SIZE size_ = SIZE.MAX;
        PLACE place_ = PLACE.MAX;

        string resourcesName = GetAssetName(resName_, type_, size_, place_, voice_);
        AddResource(resourcesName, GetErrorObj(resName_, type_, size_, place_, voice_));
    }

    /// <summary>
    /// MAX stands for an unknown type. GetAssetType returns it for unrecognised prefixes, and
    /// GetErrorObj turns it into the "ERROR" marker.
    /// </summary>
    public enum ASSETTYPE
    {
        CARD,//0,
        EFFECT,//1,
        BGM,//2,
        SE,//3,
        VOICE,//4,
        NAVI,//5 ツールチップ図
        TUTORIAL,//6 チュートリアル背景
        AVATAR,//7 アバター
        DEGREE,//8 称号
        RANK,//9 ランクアイコン
        ICON, //10 ゲーム内で使われるアイコン
        NAVI_VOICE, // 11 ナビキャラクターの音声
        BATTLEMAP, // 12 バトルマップ
        BANNER, // 13 バナー
        PPACK, // 14 ポイントパック画像
        DL, //15, アンロードボタン
        LOGIN, //16, ログインバナー
        MAX,        
    }

    #region resename変換Dictionary
    /// <summary>
    /// Prefixes written by GetAssetName for only these six types; every other type gets an empty
    /// string.
    /// </summary>
    static Dictionary<ASSETTYPE, string> assetKeyDic = new Dictionary<ASSETTYPE, string>() {
		{ASSETTYPE.CARD,	"cd"},
		{ASSETTYPE.TUTORIAL, "t"},
		{ASSETTYPE.AVATAR, "av"},
		{ASSETTYPE.DEGREE, "dgr"},
		{ASSETTYPE.RANK, "r_icon"},
		{ASSETTYPE.ICON, "icon"},
	};

    /// <summary>
    /// Reads a type back from the first two characters of a key. These must match what GetAssetName
    /// writes: "cd" for cards, "v_" for voices, and "r_" from "r_icon". Names that are passed
    /// through unchanged, such as effects, sounds and maps, must themselves start with the listed
    /// prefixes.
    /// </summary>
    static Dictionary<string, ASSETTYPE> assetTypeDic2 = new Dictionary<string, ASSETTYPE>() {
		{"cd",		ASSETTYPE.CARD},
		{"Ef",		ASSETTYPE.EFFECT},
		{"BG",		ASSETTYPE.BGM},
		{"s0",		ASSETTYPE.SE},
		{"s1",		ASSETTYPE.SE},
        {"v_",      ASSETTYPE.VOICE},
        {"na",      ASSETTYPE.NAVI},
        {"t_",      ASSETTYPE.TUTORIAL},
		{"av",		ASSETTYPE.AVATAR},
		{"dg",		ASSETTYPE.DEGREE},
		{"r_",		ASSETTYPE.RANK},
        {"ic",      ASSETTYPE.ICON},
        {"Ma",      ASSETTYPE.BATTLEMAP},
        {"bn",      ASSETTYPE.BANNER},
        {"pp",      ASSETTYPE.PPACK},
        {"dl",      ASSETTYPE.DL},
        {"lo",      ASSETTYPE.LOGIN},
	};

    /// <summary>
    /// Folder under res/assetbundles/ for each type. ASSETTYPE.MAX has no entry, so an unrecognised
    /// key gets an empty folder.
    /// </summary>
    static Dictionary<ASSETTYPE, string> keyDic = new Dictionary<ASSETTYPE, string>() {
		{ASSETTYPE.CARD,	"card/"},
		{ASSETTYPE.EFFECT,	"effect/"},
		{ASSETTYPE.BGM,		"sound/"},
		{ASSETTYPE.SE,		"sound/"},
		{ASSETTYPE.VOICE,	"voice/"},
        {ASSETTYPE.NAVI,	"texture/"},
        {ASSETTYPE.TUTORIAL, "texture/"},
		{ASSETTYPE.AVATAR, "texture/"},
		{ASSETTYPE.DEGREE,	"texture/"},
		{ASSETTYPE.RANK,	"texture/"},
		{ASSETTYPE.ICON,	"texture/"},
        {ASSETTYPE.NAVI_VOICE, "voice/"},
        {ASSETTYPE.BATTLEMAP, "map/"},
        {ASSETTYPE.BANNER, "banner/"},
        {ASSETTYPE.PPACK, "texture/"},
        {ASSETTYPE.DL, "banner/"},
        {ASSETTYPE.LOGIN, "banner/"},
	};



    public enum SIZE
    {
        SS,//0,
        S,//1,
        M,//2,
        L,//3,
        LL,//4,
        MAX,
    }


    /// <summary>
    /// SIZE.MAX has no entry, so GetSize turns it into an empty string and the size part of the
    /// name is left out.
    /// </summary>
    static Dictionary<SIZE, string> sizeDic = new Dictionary<SIZE, string>() {
		{SIZE.SS,	"_ss"},
		{SIZE.S,	"_s"},
		{SIZE.M,	"_m"},
		{SIZE.L,	"_l"},
		{SIZE.LL,	"_ll"},
	};

    public enum PLACE
    {
        BATTLE,//0,
        DECK,//1,
        MENU,//2,
        HELP,//3
        MAX
    }

    /// <summary>
    /// PLACE.MAX has no entry and gives an empty string through GetPlace.
    /// </summary>
    static Dictionary<PLACE, string> placeDic = new Dictionary<PLACE, string>() {
		{PLACE.BATTLE,	"b"},
		{PLACE.DECK,	"d"},
		{PLACE.MENU,	"m"},
		{PLACE.HELP,	"h"}
	};



    public enum VOICE
    {
        SUMMON,//0,
        EFFECT,//1,
        ATTACK,//2,
        DEATH,//3,
        OTHER_01,//4,
        OTHER_02,//5,
        ABILITY,//6
        MAX,
    }

    /// <summary>
    /// Used by GetAssetName with a direct index, with no fallback, unlike the size and place
    /// tables.
    /// </summary>
    static Dictionary<VOICE, string> voiceDic = new Dictionary<VOICE, string>() {
		{VOICE.SUMMON,		"_A"},
		{VOICE.EFFECT,		"_B"},
		{VOICE.ATTACK,		"_C"},
		{VOICE.DEATH,		"_D"},
		{VOICE.OTHER_01,	"_E"},
		{VOICE.OTHER_02,	"_F"},
        {VOICE.ABILITY,     "_G"},
	};

    public enum TYPE
    {
        NONE,
        TEXTURE,
        AUDIOCRIP,
        STRING,
        EFFECT,
    }
    #endregion

    #region 各種変換
    // Assetファイルからタイプを貰う
    protected static ASSETTYPE GetAssetType(string assetName_)
    {
        string assetName = assetName_;
        ASSETTYPE type = ASSETTYPE.MAX;
        if (assetName.Length > 0)
        {
            assetName = assetName.Substring(0, 2);
            if (assetTypeDic2.ContainsKey(assetName))
            {
                type = assetTypeDic2[assetName];
            }
            else
            {
                type = ASSETTYPE.MAX;
            }
        }

        return type;
    }

    protected static string GetSize(SIZE key_)
    {
        SIZE key = key_;
        string str = string.Empty;
        if (sizeDic.ContainsKey(key))
        {
            str = sizeDic[key];
        }
        else {
            str = string.Empty;
        }

        return str;
    }

    protected static string GetPlace(PLACE key_)
    {
        string str = string.Empty;
        if (placeDic.ContainsKey(key_))
        {
            str = placeDic[key_];
        }
        else
        {
            str = string.Empty;
        }

        return str;
    }

    /// <summary>
    /// Used by the loader to choose the download folder from a stored key's prefix rather than from
    /// a type argument.
    /// </summary>
    protected static string GetKey(string str_)
    {
        ASSETTYPE key = GetAssetType(str_);
        string str = string.Empty;
        if (keyDic.ContainsKey(key))
        {
            str = keyDic[key];
        }
        else
        {
            str = string.Empty;
        }

        return str;

    }

    protected static string GetKey(ASSETTYPE assetType_)
    {
        ASSETTYPE key = assetType_;
        string str = string.Empty;
        if (keyDic.ContainsKey(key))
        {
            str = keyDic[key];
        }
        else
        {
            str = string.Empty;
        }

        return str;
    }

    protected static string GetAssetKeyName(ASSETTYPE type_)
    {
        ASSETTYPE type = type_;
        string str = string.Empty;
        if (assetKeyDic.ContainsKey(type))
        {
            str = assetKeyDic[type];
        }
        else
        {
            str = string.Empty;
        }

        return str;
    }
    /// <summary>
    /// Resourcenameの取得
    /// </summary>
    /// <returns>The resource name.</returns>
    /// <param name="assetName_">Asset name.</param>
    /// <param name="assetType_">Asset type.</param>
    /// <param name="size_">Size.</param>
    protected static string GetAssetName(string assetName_
        , ASSETTYPE assetType_
        , SIZE size_
        , PLACE place_
        , VOICE voice_
        )
    {
        //resources.loadでロードする際に必要な文字列取得
        string assetName = string.Empty;


        // Examples: ("100", CARD, S, BATTLE) gives "cd_b_s_100"; ("intro", TUTORIAL, place MENU)
        // gives "t_m_intro"; ("gold", RANK, S) gives "r_icon_gold_s"; ("x", VOICE, voice SUMMON)
        // gives "v_x_A". Types not listed, including MAX, give an empty string.
        switch (assetType_)
        {
            case ASSETTYPE.CARD:
                //type_
                assetName += GetAssetKeyName(assetType_);
                assetName += "_";
                //場所
                assetName += GetPlace(place_);
                //サイズ
                assetName += GetSize(size_);
                assetName += "_";
                //名称
                assetName += assetName_;
                break;
            case ASSETTYPE.EFFECT:
            case ASSETTYPE.BGM:
            case ASSETTYPE.SE:
            case ASSETTYPE.ICON:
            case ASSETTYPE.BANNER:
            case ASSETTYPE.PPACK:
            case ASSETTYPE.DL:
            case ASSETTYPE.LOGIN:
                // These names are used as given, so the caller's name must already begin with the
                // two-character prefix that GetAssetType recognises.
                assetName = assetName_;
                break;
            case ASSETTYPE.VOICE:
                assetName += "v_";
                assetName += assetName_;
                assetName += voiceDic[voice_];
                break;
            case ASSETTYPE.NAVI:
            case ASSETTYPE.NAVI_VOICE:
                assetName += assetName_;
                break;
            case ASSETTYPE.TUTORIAL:
                assetName += GetAssetKeyName(assetType_);
                assetName += "_";
                assetName += GetPlace(place_);
                assetName += "_";
                assetName += assetName_;
                break;
            case ASSETTYPE.AVATAR:
            case ASSETTYPE.DEGREE:
                assetName += GetAssetKeyName(assetType_);
                assetName += "_";
                assetName += assetName_;
                break;
            case ASSETTYPE.RANK:
                assetName += GetAssetKeyName(assetType_);
                assetName += "_";
                assetName += assetName_;
                assetName += GetSize(size_);
                break;
            case ASSETTYPE.BATTLEMAP:
                assetName = assetName_;
                break;
            default:
                //MAX
                break;
        }
        return assetName;
    }

    /// <summary>
    /// Chooses the starting value of a new entry. Only ASSETTYPE.MAX gets the "ERROR" string; every
    /// other type gets null, which marks it for download.
    /// </summary>
    object GetErrorObj(string resName_
        , ASSETTYPE type_
        , SIZE size_
        , PLACE place_
        , VOICE voice_
        )
    {
        object obj = null;

        switch (type_)
        {
            case ASSETTYPE.MAX:
                obj = errorName_;
                break;

            case ASSETTYPE.CARD:
            default:
                break;
        }

        return obj;
    }
    #endregion

    #region LOAD
    /// <summary>
    /// When it first finds the load finished, it also logs the dictionary once. _ResetDic re-arms
    /// the flag, so this happens again after the next reset.
    /// </summary>
    public bool GetLoadEnd()
    {
        if (loadResCoroutine == null && _debugLogFlg)
        {
            _debugLogFlg = false;
            Debug_Dic();
        }
        return loadResCoroutine == null;
    }
    bool _debugLogFlg = true;
    private int load_count = 0;

    /// <summary>
    /// ゲームオブジェクトの取得
    /// </summary>
    /// <returns>The gameobject.</returns>
    /// <param name="objName_">Object name.</param>
    /// <param name="assetType_">Asset type.</param>
    /// <param name="size_">Size.</param>
    public GameObject GetGameobject(
        string objName_
        , ASSETTYPE assetType_
        , SIZE size_ = SIZE.MAX
        , PLACE place_ = PLACE.MAX
        , VOICE voice_ = VOICE.MAX
        )
    {
        GameObject _tempGameObj = null;
        //アイテムのキー作成
        //アイテムタイプ、リソースネーム、サイズキー
        string _resourcesName = GetAssetName(
            objName_
            , assetType_
            , size_
            , place_
            , voice_
            );

        // A key that exists with a null value has not been downloaded yet, and it returns null
        // without logging.
        if (LoadResouceDic.ContainsKey(_resourcesName))
        {
            if (LoadResouceDic[_resourcesName] != null)
            {
                // Compares the exact runtime type, so only a value whose type is exactly
                // GameObject is returned; effect and battle map prefabs are stored as GameObjects.
                if (LoadResouceDic[_resourcesName].GetType() == typeof(GameObject))
                {
                    _tempGameObj = LoadResouceDic[_resourcesName] as GameObject;
                }
                else
                {
                    Debug.Log("GameObject以外の型で受け取ろうとしています::" + _resourcesName);
                }
            }
        }
        else
        {
            Debug.Log("値が設定されていません::" + _resourcesName);
        }


        return _tempGameObj;
    }

    /// <summary>
    /// Texturetの取得
    /// </summary>
    /// <returns>The texture.</returns>
    /// <param name="texName_">Tex name.</param>
    /// <param name="assetType_">Asset type.</param>
    /// <param name="size_">Size.</param>
    /// <param name="place_">Place.</param>
    /// <param name="voice_">Voice.</param>
    public Texture GetTexture(string texName_
        , ASSETTYPE assetType_
        , SIZE size_ = SIZE.MAX
        , PLACE place_ = PLACE.MAX
        , VOICE voice_ = VOICE.MAX
        )
    {
        Texture _tempTexture = null;
        string _resourcesName = GetAssetName(
            texName_
            , assetType_
            , size_
            , place_
            , voice_);

        if (LoadResouceDic.ContainsKey(_resourcesName))
        {
            if (LoadResouceDic[_resourcesName] != null)
            {
                // Exact type comparison: a value of another Texture subclass, such as a
                // RenderTexture, is rejected even though it is a Texture.
                if (LoadResouceDic[_resourcesName].GetType() == typeof(Texture2D))
                {
                    _tempTexture = LoadResouceDic[_resourcesName] as Texture;
                }
                else
                {
                    Debug.Log("Texture以外の型で受け取ろうとしています::" + _resourcesName);
                }
            }
        }
        else
        {
            Debug.Log("値が設定されていません::" + _resourcesName);
        }


        return _tempTexture;
    }

    /// <summary>
    /// AudioClipの取得
    /// </summary>
    /// <returns>The audio clip.</returns>
    /// <param name="audioName_">Audio name.</param>
    public AudioClip GetAudioClip(
        string audioName_
        , VOICE _voice = VOICE.MAX
        )
    {
        AudioClip _tempAudioClip = null;

        string audioResouceName = audioName_;
        // Rebuilds the key the same way GetAssetName does for VOICE. The default VOICE.MAX uses
        // the name unchanged, which matches BGM and SE keys.
        switch (_voice)
        {
            case VOICE.SUMMON:
                audioResouceName = "v_" + audioName_ + "_A";
                break;
            case VOICE.EFFECT:
                audioResouceName = "v_" + audioName_ + "_B";
                break;
            case VOICE.ATTACK:
                audioResouceName = "v_" + audioName_ + "_C";
                break;
            case VOICE.DEATH:
                audioResouceName = "v_" + audioName_ + "_D";
                break;
            case VOICE.OTHER_01:
                audioResouceName = "v_" + audioName_ + "_E";
                break;
            case VOICE.OTHER_02:
                audioResouceName = "v_" + audioName_ + "_F";
                break;
            case VOICE.ABILITY:
                audioResouceName = "v_" + audioName_ + "_G";
                break;
            default:
                break;
        }

        if (LoadResouceDic.ContainsKey(audioResouceName))
        {
            if (LoadResouceDic[audioResouceName] != null)
            {
                // Exact type check, as in the other getters.
                if (LoadResouceDic[audioResouceName].GetType() == typeof(AudioClip))
                {
                    AudioClip _tempAudio = LoadResouceDic[audioResouceName] as AudioClip;
                    _tempAudioClip = _tempAudio;
                }
                else
                {
                    Debug.Log("AudioClip以外の型で受け取ろうとしています::" + audioResouceName);
                }
            }
        }
        else
        {
            Debug.Log("値が設定されていません::" + audioResouceName);
        }

        return _tempAudioClip;

    }
    #endregion

    #region ResetDic

    /// <summary>
    /// リソースのリセット
    /// </summary>
    public static void ResetDic()
    {
        // Does nothing when no instance exists.
        if (self != null)
        {
            self._ResetDic();
        }
    }

    /// <summary>
    /// リソースのリセット
    /// </summary>
    private void _ResetDic()
    {
        // Because the flag is raised first, calling GetLoadEnd while no load is running logs the
        // contents that are about to be cleared and lowers the flag again.
        _debugLogFlg = true;
        if (!GetLoadEnd())
        {
            // Stops a load in progress so it stops waiting on its count and LoadStart can run
            // again.
            StopCoroutine(loadResCoroutine);
            loadResCoroutine = null;
        }

        // Removes loaded assets and pending names alike, so everything must be registered again
        // with SetResource before the next load.
        LoadResouceDic.Clear();
    }
    #endregion

    #region Debug
    /// <summary>
    /// デバッグ用の辞書の中身を表示
    /// </summary>
    public void Debug_Dic()
    {
        Debug.Log("Debug_Dic");
        foreach (KeyValuePair<string, object> pair in LoadResouceDic)
        {
            if (pair.Value == null)
            {
                Debug.Log("名前::" + pair.Key + "::オブジェクト名::null");
            }
            else
            {
                Debug.Log("名前::" + pair.Key + "::オブジェクト名::" + pair.Value.ToString());
            }
        }

    }
    #endregion

    public float GetTime()
    {
        return sin;
    }

    #region バトル開始時にアセットデータを読み込まない
    /// <summary>
    /// アセットのデータをキャッシュに残しおく
    /// </summary>
    public void SaveAssetData()
    {
        // Keeps the container of the most recently completed download. At least one download must
        // have completed, or saveContainer is null when its url is read.
        saveContainer = downloadContainer;
        Debug.Log("キャッシュに残しておくアセットデータのURL：" + saveContainer.url);
        // Taking the container off the unload list by its URL keeps its bundle loaded.
        assetBundleControl.RemoveUnloadList(saveContainer.url);
    }

    /// <summary>
    /// アセットのデータをキャッシュから削除する
    /// </summary>
    public void RemoveAssetData()
    {
        // Does nothing if SaveAssetData was never called.
        if (saveContainer == null) return;
        Debug.Log("キャッシュに残しているアセットデータを削除するURL：" + saveContainer.url);
        string assetName = (string)saveContainer.userObject;
        // Sound bundles are not queued again, matching the rule in the load callback.
        if (GetAssetType(assetName) != ASSETTYPE.SE
            && GetAssetType(assetName) != ASSETTYPE.BGM
            && GetAssetType(assetName) != ASSETTYPE.VOICE
            )
        {
            assetBundleControl.AddUnloadList(saveContainer);
        }
    }
    #endregion

    #region アセットからのテクスチャ読み込み
    /// <summary>
    /// Assetbundlesからテクスチャを読み込む処理
    /// </summary>
    /// <param name="onLoadEnd">コールバック関数</param>
    /// <param name="assetName">アセットの名前</param>
    /// <param name="type">アセットのタイプ</param>
    /// <param name="size">テクスチャのサイズ。９Ｓコマの読み込みをするため、LOADERでは使わない</param>
    public void LoadAssetTexture(System.Action<Texture> onLoadEnd, string assetName, ASSETTYPE type, SIZE size = SIZE.MAX)
    {
        // Runs the register, load and wait cycle as a coroutine on this component and passes the
        // texture to onLoadEnd when it is done.
        StartCoroutine(LoadAssetTextureCoroutine(onLoadEnd, assetName, type, size));
    }

    /// <summary>
    /// Assetbundlesからテクスチャを読み込む処理
    /// </summary>
    /// <param name="onLoadend">コールバック関数</param>
    /// <param name="assetName">アセットの名前</param>
    /// <param name="type">アセットのタイプ</param>
    /// <param name="size">テクスチャのサイズ。９Ｓコマの読み込みをするため、LOADERでは使わない</param>
    System.Collections.IEnumerator LoadAssetTextureCoroutine(System.Action<Texture> onLoadend, string assetName, ASSETTYPE type, SIZE size = SIZE.MAX)
    {
        DownLoadManager.self.SetResource(assetName, type, size, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        // If a load is already running this call is ignored, and the loop waits for that run. If
        // the name was added after that run took its snapshot, it stays unloaded and the callback
        // receives null.
        DownLoadManager.self.LoadStart();
        // While the error flag is set, nothing is added or started, so this wait ends at once and
        // the callback receives null.
        while (!DownLoadManager.self.GetLoadEnd())
        {
            yield return null;
        }
        // Composes the same key that SetResource used, with place and voice set to MAX, so the
        // texture just loaded is found.
        onLoadend(self.GetTexture(assetName, type, size, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX));
    }
    #endregion
}

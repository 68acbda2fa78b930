/*
 * Shows a navigator character built from three layered textures (pose, eyes and mouth) on NGUI
 * UITexture or uGUI RawImage targets. The static LoadNaviObject overloads instantiate a prefab
 * chosen by country id and call Init, which starts an asynchronous texture load and the blink
 * loop. LoadNaviTexture requests five textures at once, caches the open and closed eye and mouth
 * variants, and applies them; Blink and LipSyncLoop then swap between those cached variants. Each
 * running coroutine is held in a field so it can be stopped or replaced: a new texture load or lip
 * sync stops the previous one, and Reset stops all three.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NaviCharacterController : MonoBehaviour
{
    private const string NAVI_PREFAB_PASS = "Prefabs/Menu/Navi/";
    public const string UGUI_PATH = "Prefabs/Menu/UtageNavi/";

    /// <summary>
    /// Either set of targets may be left empty; each setter writes to whichever are assigned, and
    /// it also activates the uGUI ones.
    /// </summary>
    [SerializeField]
    private UITexture PoseTexture = null, EyeTexture = null, MouthTexture = null;

    [SerializeField]
    private RawImage PoseTextureUGUI = null, EyeTextureUGUI = null, MouthTextureUGUI = null;

    /// <summary>
    /// Filled by LoadNaviTexture, and null until the first load completes.
    /// </summary>
    private Texture OpenEyeTexture = null;
    private Texture CloseEyeTexture = null;
    private Texture OpenMouthTexture = null;
    private Texture CloseMouthTexture = null;

    private Coroutine LoadTextureCoroutine = null;
    private Coroutine BlinkCoroutine = null;
    private Coroutine LipSyncCoroutine = null;

    [SerializeField]
    private float BlinkWaitMin = 1f, BlinkWaitMax = 4f, BlinkTime = 0.2f;

    [SerializeField]
    private float LipSyncWaitMin = 0.1f, LipSyncWaitMax = 0.3f;

    /// <summary>
    /// Maps country id to prefab name; an id outside 2 to 7 makes CountryIdToNaviName throw
    /// KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<int, string> NAVI_NAME_TABLE = new Dictionary<int, string>()
    {
        { 2, "SHINO" },
        { 3, "MEIYO" },
        { 4, "ANILA" },
        { 5, "WHITE" },
        { 6, "ISABELLA" },
        { 7, "NO_NAME" },
    };

    /// <summary>
    /// Scripts/Components/NaviCharacterController のインスタンスを
    /// ResourcePathの配下にあるPrefabから作成して返す
    /// </summary>
    /// <returns>Scripts/Components/NaviCharacterController を持ったゲームオブジェクト</returns>
    public static GameObject LoadNaviObject(int countryId, int poseId, int faceId, bool isBlink = true, bool isOpenEye = true, bool isOpenMouth = false, string basePath = null)
    {
        // Init runs on the component found on the new instance, so textures start loading as soon
        // as the object exists.
        GameObject loadObj = CreateGameObject(countryId, basePath);
        NaviCharacterController component = loadObj.GetComponent<NaviCharacterController>();
        component.Init(countryId, poseId, faceId, isBlink, isOpenEye, isOpenMouth);

        return loadObj;
    }

    public static GameObject LoadNaviObject(AppConfig.COUNTRY_TYPE country, AppConfig.NAVI_POSE_TYPE pose, AppConfig.NAVI_FACE_TYPE face , bool isBlink = true , bool isOpenEye = true , bool isOpenMouth = false , string basePath = null)
    {
        return LoadNaviObject((int) country,(int) pose,(int) face , isBlink , isOpenEye , isOpenMouth ,basePath);
    }

    public static GameObject LoadNaviObject(NaviDataPack dataPack, bool isBlink = true, bool isOpenEye = true, bool isOpenMouth = false, string basePath = null)
    {
        return LoadNaviObject(dataPack.countryId, dataPack.poseId, dataPack.faceId, isBlink, isOpenEye, isOpenMouth, basePath);
    }

    public static GameObject CreateGameObject(int countryId, string basePath = null)
    {
        if (string.IsNullOrEmpty(basePath))
        {
            basePath = NAVI_PREFAB_PASS;
        }

        // For country 2 with the default path this loads "Prefabs/Menu/Navi/SHINO".
        GameObject load = (GameObject)Resources.Load(basePath + CountryIdToNaviName(countryId));
        GameObject loadobj = (GameObject)GameObject.Instantiate(load);

        return loadobj;
    }

    void Init(int countryId, int poseId, int faceId, bool isBlink = true, bool isOpenEye = true, bool isOpenMouth = false)
    {
        // These fields are cleared before the setters run, because SetNaviTexture and SetBlink
        // decide whether to stop or start a coroutine by checking them.
        LoadTextureCoroutine = null;

        SetNaviTexture(countryId, poseId, faceId, isOpenEye, isOpenMouth);

        BlinkCoroutine = null;

        SetBlink(isBlink);
    }

    public void Reset()
    {
        SetBlink(false);
        StopLipSync();
        
        if (LoadTextureCoroutine != null) StopCoroutine(LoadTextureCoroutine);
        LoadTextureCoroutine = null;
    }

    public void SetNaviTexture(int countryId, int poseId, int faceId, bool isOpenEye = true, bool isOpenMouth = false)
    {
        // Stopping the previous load keeps an older, slower request from overwriting this one's
        // textures when it finishes.
        if (LoadTextureCoroutine != null) StopCoroutine(LoadTextureCoroutine);

        LoadTextureCoroutine = StartCoroutine(LoadNaviTexture(countryId, poseId, faceId, isOpenEye, isOpenMouth));
    }

    public void SetNaviTexture(AppConfig.COUNTRY_TYPE country, AppConfig.NAVI_POSE_TYPE pose, AppConfig.NAVI_FACE_TYPE face, bool isOpenEye = true, bool isOpenMouth = false)
    {
        SetNaviTexture((int)country, (int)pose, (int)face, isOpenEye, isOpenMouth);
    }

    public void SetNaviTexture(NaviDataPack dataPack, bool isOpenEye = true, bool isOpenMouth = false)
    {
        SetNaviTexture(dataPack.countryId, dataPack.poseId, dataPack.faceId, isOpenEye, isOpenMouth);
    }

    IEnumerator LoadNaviTexture(int countryId, int poseId, int faceId, bool isOpenEye = true, bool isOpenMouth = false)
    {
        // Eye and mouth textures are chosen by emote id, which pairs up face ids; faces 3 and 4
        // both give emote 2.
        int emoteId = NaviFaceIdToEmoteId(faceId);

        Texture pose = null;
        Texture openEye = null;
        Texture closeEye = null;
        Texture openMouth = null;
        Texture closeMouth = null;

        // All five requests are issued together, and each callback only stores its texture; the
        // loop below does the waiting.
        AssetBundleManager.Instance.LoadAssetAsync<Texture>(ToPoseAssetName(countryId, poseId), (Texture texture) => { pose = texture; });
        AssetBundleManager.Instance.LoadAssetAsync<Texture>(ToEyeAssetName(countryId, emoteId, true), (Texture texture) => { openEye = texture; });
        AssetBundleManager.Instance.LoadAssetAsync<Texture>(ToEyeAssetName(countryId, emoteId, false), (Texture texture) => { closeEye = texture; });
        AssetBundleManager.Instance.LoadAssetAsync<Texture>(ToMouthAssetName(countryId, emoteId, true), (Texture texture) => { openMouth = texture; });
        AssetBundleManager.Instance.LoadAssetAsync<Texture>(ToMouthAssetName(countryId, emoteId, false), (Texture texture) => { closeMouth = texture; });

        // Textures are applied only after all five have arrived, so the character never shows a
        // mix of old and new parts.
        while (pose == null || openEye == null || closeEye == null || openMouth == null || closeMouth == null)
        {
            yield return null;
        };

        OpenEyeTexture = openEye;
        CloseEyeTexture = closeEye;
        OpenMouthTexture = openMouth;
        CloseMouthTexture = closeMouth;

        SetPoseTexture(pose);
        SetEyeTexture(isOpenEye ? OpenEyeTexture : CloseEyeTexture);
        SetMouthTexture(isOpenMouth ? OpenMouthTexture : CloseMouthTexture);
    }

    public void SetBlink(bool enable)
    {
        // Enabling while already blinking, or disabling while stopped, does nothing; disabling
        // also leaves the eyes open.
        if (BlinkCoroutine == null && enable)
        {
            BlinkCoroutine = StartCoroutine(Blink());

        }
        else if (BlinkCoroutine != null && !enable)
        {
            StopCoroutine(BlinkCoroutine);
            BlinkCoroutine = null;
            SetEyeTexture(OpenEyeTexture);
        }
    }

    IEnumerator Blink()
    {
        while (true)
        {
            // By default each cycle waits a random 1 to 4 seconds, shows closed eyes for
            // BlinkTime, then reopens them.
            yield return new WaitForSeconds(UnityEngine.Random.Range(BlinkWaitMin, BlinkWaitMax));

            SetEyeTexture(CloseEyeTexture);

            yield return new WaitForSeconds(BlinkTime);

            SetEyeTexture(OpenEyeTexture);
        }
    }

    public void LipSync(float time)
    {
        // Any running lip sync is stopped first, which also closes the mouth, so only one loop
        // ever toggles the mouth.
        StopLipSync();

        LipSyncCoroutine = StartCoroutine(LipSyncLoop(time));
    }

    public void StopLipSync()
    {
        if (LipSyncCoroutine != null)
        {
            StopCoroutine(LipSyncCoroutine);
            LipSyncCoroutine = null;

            // The mouth is closed here only when a loop was actually stopped.
            SetMouthTexture(CloseMouthTexture);
        }
    }

    IEnumerator LipSyncLoop(float time)
    {
        // Each toggle uses up one random wait from the time budget. For time 0.5 and waits of 0.2,
        // the timer goes 0.3, 0.1, -0.1, giving three toggles (open, closed, open), and then the
        // mouth closes. The animation can therefore overrun the budget by up to one wait.
        float timer = time;
        float wait = 0f;
        bool isOpen = false;
        while (timer > 0f)
        {
            wait = UnityEngine.Random.Range(LipSyncWaitMin, LipSyncWaitMax);
            timer -= wait;
            yield return new WaitForSeconds(wait);

            isOpen = !isOpen;
            SetMouthTexture(isOpen ? OpenMouthTexture : CloseMouthTexture);
        }

        SetMouthTexture(CloseMouthTexture);
    }

    void SetPoseTexture(Texture texture)
    {
        if (PoseTexture != null)
        {
            PoseTexture.mainTexture = texture;
        }

        if (PoseTextureUGUI != null)
        {
            PoseTextureUGUI.texture = texture;
            PoseTextureUGUI.gameObject.SetActive(true);
        }
    }

    void SetEyeTexture(Texture texture)
    {
        if (EyeTexture != null)
        {
            EyeTexture.mainTexture = texture;
        }

        if (EyeTextureUGUI != null)
        {
            EyeTextureUGUI.texture = texture;
            EyeTextureUGUI.gameObject.SetActive(true);
        }
    }

    void SetMouthTexture(Texture texture)
    {
        if (MouthTexture != null)
        {
            MouthTexture.mainTexture = texture;
        }

        if (MouthTextureUGUI != null)
        {
            MouthTextureUGUI.texture = texture;
            MouthTextureUGUI.gameObject.SetActive(true);
        }
    }

    public static string CountryIdToNaviName(int countryId)
    {
        return NAVI_NAME_TABLE[countryId];
    }

    private static string ToPoseAssetName(int countryId, int poseId)
    {
        // Country and pose are zero-padded to two digits: country 2, pose 1 gives "navi_02_b01".
        return string.Format("navi_{0:D2}_b{1:D2}", countryId, poseId);
    }

    private static string ToEyeAssetName(int countryId, int emoteId, bool isOpen)
    {
        // Open eyes use the suffix e0 and closed eyes e1: country 2, emote 3, open gives
        // "navi_02_f03_e0".
        return string.Format("navi_{0:D2}_f{1:D2}_e{2:D1}", countryId, emoteId, isOpen ? 0 : 1);
    }

    private static string ToMouthAssetName(int countryId, int emoteId, bool isOpen)
    {
        // Follows the eye naming, with m0 for an open mouth and m1 for a closed one.
        return string.Format("navi_{0:D2}_f{1:D2}_m{2:D1}", countryId, emoteId, isOpen ? 0 : 1);
    }

    private static int NaviFaceIdToEmoteId(int faceId)
    {
        // Integer division pairs consecutive face ids: 1 and 2 give 1, 3 and 4 give 2, and 5 gives
        // 3.
        return ((faceId - 1) / 2) + 1;    
    }

    private static bool NaviFaceIdIsOpen(int faceId)
    {
        // True for odd face ids such as 1, 3 and 5, and false for even ones.
        return ((faceId - 1) % 2) == 0;
    }

    IEnumerator LoadTexture(string assetName, Action<Texture> callBack)
    {
        // Waits until no download is running before queuing this asset, then starts the load and
        // waits again before handing the texture to the callback.
        while (!DownLoadManager.self.GetLoadEnd())
        {
            yield return null;
        }

        DownLoadManager.self.SetResource(assetName, DownLoadManager.ASSETTYPE.NAVI);
        DownLoadManager.self.LoadStart();

        while (!DownLoadManager.self.GetLoadEnd())
        {
            yield return null;
        }

        callBack(DownLoadManager.self.GetTexture(assetName, DownLoadManager.ASSETTYPE.NAVI));
    }
}

/*
 * Volume settings panel with four sliders: BGM, SE, voice and navi voice. CreateGameObject
 * instantiates the prefab and calls Init, which fills the sliders from UserConfig and starts async
 * loads of two sample clips. Each slider change through ChangeVolume saves all four values to
 * SoundManager. For SE, voice and navi voice, it also starts a per-type watcher coroutine that
 * plays a sample once that slider has stayed still for WATCH_TIME. SliderWatch, indexed by TYPE,
 * holds at most one running watcher per type.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// サウンド設定コントローラ
/// </summary>
public class SoundConfigController : MonoBehaviour
{
    /// <summary>
    /// PREFAB_PATH
    /// </summary>
    private const string PREFAB_PATH = "Prefabs/Common/SoundConfig";
    /// <summary>
    /// SE_TYPE
    /// </summary>
    private const SoundConfig.SE_Type SE_TYPE = SoundConfig.SE_Type.CURSOR_MOVE;
    /// <summary>
    /// VOICE_ASSET_NAME
    /// </summary>
    private const string VOICE_ASSET_NAME = "500069";
    /// <summary>
    /// NAVI_VOICE_ASSET_NAME
    /// </summary>
    private const string NAVI_VOICE_ASSET_NAME = "v_n02_59_3";
    /// <summary>
    /// WATCH_TIME
    /// </summary>
    private const float WATCH_TIME = 0.2f;

    /// <summary>
    /// BGMSlider
    /// </summary>
    [SerializeField]
    private UnityEngine.UI.Slider BGMSlider;
    /// <summary>
    /// SESlider
    /// </summary>
    [SerializeField]
    private UnityEngine.UI.Slider SESlider;
    /// <summary>
    /// VoiceSlider
    /// </summary>
    [SerializeField]
    private UnityEngine.UI.Slider VoiceSlider;
    /// <summary>
    /// NaviVoiceSlider
    /// </summary>
    [SerializeField]
    private UnityEngine.UI.Slider NaviVoiceSlider;

    /// <summary>
    /// VoiceClip
    /// </summary>
    private AudioClip VoiceClip;
    /// <summary>
    /// NaviVoiceClip
    /// </summary>
    private AudioClip NaviVoiceClip;
    /// <summary>
    /// SliderWatch
    /// </summary>
	private Coroutine[] SliderWatch = new Coroutine[(int)TYPE.MAX];
    /// <summary>
    /// NowInit
    /// </summary>
    private bool NowInit = true;

    /// <summary>
    /// 種類
    /// </summary>
    private enum TYPE
    {
        /// <summary>BGM</summary>
        BGM,
        /// <summary>SE</summary>
        SE,
        /// <summary>VOICE</summary>
        VOICE,
        /// <summary>NAVI_VOICE</summary>
        NAVI_VOICE,
        /// <summary>MAX</summary>
        MAX,
    }

    /// <summary>
    /// オブジェクト生成
    /// </summary>
    /// <returns>生成したゲームオブジェクト</returns>
    public static GameObject CreateGameObject()
    {
        var res = Resources.Load<GameObject>(PREFAB_PATH);
        var obj = GameObject.Instantiate<GameObject>(res);
        var soundConfigCon = obj.GetComponent<SoundConfigController>();
        soundConfigCon.Init();
        return obj;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Assigning Slider.value raises onValueChanged. If ChangeVolume is wired to that event,
        // this flag makes it return early, so Init neither saves volumes nor plays samples.
        this.NowInit = true;
        for(int i = 0; i < (int)TYPE.MAX;i++)
        {
            // Only clears the slots; it does not stop any coroutine that is already running.
            this.SliderWatch[i] = null;
        }
        this.BGMSlider.value = UserConfig.GetOptionBgm();
        this.SESlider.value = UserConfig.GetOptionSe();
        this.VoiceSlider.value = UserConfig.GetOptionVoice();
        this.NaviVoiceSlider.value = UserConfig.GetOptionNaviVoice();

        // 決定ボイス
        AssetBundleManager.Instance.LoadAssetAsync<AudioClip>((AssetBundleNameConverter.GetAssetName(VOICE_ASSET_NAME, AssetBundleNameConverter.ASSETTYPE.VOICE, AssetBundleNameConverter.VOICE.ATTACK)), (audioClip) =>
        {
            this.VoiceClip = audioClip;
        }, true);

        // ナビボイス
        AssetBundleManager.Instance.LoadAssetAsync<AudioClip>((AssetBundleNameConverter.GetAssetName(NAVI_VOICE_ASSET_NAME, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE)), (audioClip) =>
        {
            this.NaviVoiceClip = audioClip;
        }, true);
        this.NowInit = false;
    }

    /// <summary>
    /// ボリューム変更
    /// </summary>
    /// <param name="type">種類</param>
    public void ChangeVolume(int type)
    {
            // type is cast to TYPE (0 BGM, 1 SE, 2 VOICE, 3 NAVI_VOICE) and also indexes
            // SliderWatch, whose length is 4.
            if(this.NowInit)
        {
            return;
        }
        if(SoundManager.Instance != null)
        {
            // All four current slider values are saved on every change, whichever slider moved.
            SoundManager.Instance.SaveSoundVolume(this.BGMSlider.value, this.SESlider.value, this.VoiceSlider.value, this.NaviVoiceSlider.value);
        }
        // ボリューム変更は期限つきでスルー
        if(this.SliderWatch[type] == null)
        {
            // While a watcher for this type is running, further changes only save volume; BGM
            // never gets a watcher and plays no sample.
            switch ((TYPE)type)
            {
                case TYPE.BGM:
                    break;
                case TYPE.SE:
                    this.SliderWatch[type] = this.StartCoroutine(WatichSlider(this.SESlider, () =>
                    {
                        if (SoundManager.Instance != null)
                    {
                        SoundManager.Instance.PlaySE(SE_TYPE);
                    }
                        // The callback clears its own slot, so the next change after playback
                        // starts a fresh watcher.
                        this.SliderWatch[type] = null;
                    }));
                    break;
                case TYPE.VOICE:
                    this.SliderWatch[type] = this.StartCoroutine(WatichSlider(this.VoiceSlider, () =>
                    {
                        if (SoundManager.Instance != null && this.VoiceClip != null)
                    {
                        // Skipped when the voice clip has not finished loading yet.
                        SoundManager.Instance.PlayVOICE(this.VoiceClip);
                    }
                        this.SliderWatch[type] = null;
                    }));
                    break;
                case TYPE.NAVI_VOICE:
                    this.SliderWatch[type] = this.StartCoroutine(WatichSlider(this.NaviVoiceSlider, () =>
                    {
                        if (SoundManager.Instance != null && this.NaviVoiceClip != null)
                    {
                        SoundManager.Instance.PlayNaviVOICE(this.NaviVoiceClip);
                    }
                        this.SliderWatch[type] = null;
                    }));
                    break;
            }
        }
    }

    /// <summary>
    /// Slider監視
    /// </summary>
    /// <param name="slider">slider</param>
    /// <param name="onEndCallBack">終わった後のコールバック</param>
    /// <returns>IEnumerator</returns>
    private IEnumerator WatichSlider(UnityEngine.UI.Slider slider, System.Action onEndCallBack)
    {
        // The timer restarts whenever the value differs from the last one seen, so the callback
        // fires only after the slider has stayed unchanged for 0.2 of accumulated frame time; e.g.
        // dragging for one second and then releasing plays the sample about 0.2 after release.
        var value = slider.value;
        var timer = 0f;

        while (timer < WATCH_TIME)
        {
            timer += Time.deltaTime;
            if (value != slider.value)
            {
                value = slider.value;
                timer = 0f;
            }
            yield return null;
        }
        // Runs once, after the loop ends, on the frame when the quiet period is reached.
        onEndCallBack();
    }
}

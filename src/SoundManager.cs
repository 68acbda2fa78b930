using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the music, the sound effects, the card voices and the navigator's voice. It sits on the
/// "Singleton" object and is reached through Instance. Effect clips are kept by SoundConfig.SE_Type
/// once loaded (SetSeClip); the four volumes are kept under ConstData's PlayerPrefs keys.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance = null;

	public float bgmVol = 1f;
	public float seVol = 1f;
	public float voiceVol = 1f;
	public float naviVol = 1f;

	private AudioSource bgmSource;
	private AudioSource voiceSource;
	private AudioSource naviSource;
	private List<AudioSource> seSources = new List<AudioSource>();
	private Dictionary<SoundConfig.SE_Type, AudioClip> seClips = new Dictionary<SoundConfig.SE_Type, AudioClip>();

	// The loop part of a combo BGM, played once its intro ends.
	private AudioClip comboLoopClip = null;
	private float bgmPlayVol = 1f;
	private Coroutine bgmFade = null;

	void Awake()
	{
		Instance = this;
		bgmVol = PlayerPrefs.GetFloat(ConstData.PrefsBgm, 1f);
		seVol = PlayerPrefs.GetFloat(ConstData.PrefsSe, 1f);
		voiceVol = PlayerPrefs.GetFloat(ConstData.PrefsVoice, 1f);
		naviVol = PlayerPrefs.GetFloat(ConstData.PrefsNaviVoice, 1f);
		bgmSource = gameObject.AddComponent<AudioSource>();
		voiceSource = gameObject.AddComponent<AudioSource>();
		naviSource = gameObject.AddComponent<AudioSource>();
	}

	void OnDestroy()
	{
		if (Instance == this) Instance = null;
	}

	void Update()
	{
		if (comboLoopClip != null && bgmSource.clip != comboLoopClip && !bgmSource.isPlaying)
		{
			bgmSource.clip = comboLoopClip;
			bgmSource.loop = true;
			bgmSource.Play();
		}
	}

	// ---------- volumes ----------

	/// <summary>Sets and keeps the volumes; a negative value leaves that one as it is.</summary>
	public void SaveSoundVolume(float bgm, float se = -1f, float voice = -1f, float navi = -1f)
	{
		if (bgm >= 0f) bgmVol = bgm;
		if (se >= 0f) seVol = se;
		if (voice >= 0f) voiceVol = voice;
		if (navi >= 0f) naviVol = navi;
		PlayerPrefs.SetFloat(ConstData.PrefsBgm, bgmVol);
		PlayerPrefs.SetFloat(ConstData.PrefsSe, seVol);
		PlayerPrefs.SetFloat(ConstData.PrefsVoice, voiceVol);
		PlayerPrefs.SetFloat(ConstData.PrefsNaviVoice, naviVol);
		PlayerPrefs.Save();
		ApplyVolume();
	}

	/// <summary>Changes the music's volume for now, without keeping it.</summary>
	public void SetBGMVolume(float vol)
	{
		bgmVol = vol;
		ApplyVolume();
	}

	private void ApplyVolume()
	{
		bgmSource.volume = bgmVol * bgmPlayVol;
		voiceSource.volume = voiceVol;
		naviSource.volume = naviVol;
	}

	// ---------- sound effects ----------

	public void SetSeClip(SoundConfig.SE_Type type, AudioClip clip)
	{
		seClips[type] = clip;
	}

	public AudioClip GetSeClip(SoundConfig.SE_Type type)
	{
		AudioClip clip;
		seClips.TryGetValue(type, out clip);
		return clip;
	}

	public AudioClip GetSeCrip(SoundConfig.SE_Type type)
	{
		return GetSeClip(type);
	}

	/// <summary>The effect's asset name (SoundConfig.SE_Dic), or the type's own name where it has none.</summary>
	public string GetSeName(SoundConfig.SE_Type type)
	{
		string name;
		return SoundConfig.SE_Dic.TryGetValue(type, out name) ? name : type.ToString();
	}

	public void ClearSeClips()
	{
		seClips.Clear();
	}

	public bool IsClearSeClips()
	{
		return seClips.Count == 0;
	}

	public void PlaySE(SoundConfig.SE_Type type, bool loop = false, float volume = 1f, bool overlap = true)
	{
		AudioClip clip = GetSeClip(type);
		if (clip == null)
		{
			Debug.Log("SE not loaded: " + type);
			return;
		}
		PlaySE(clip, loop, volume, overlap);
	}

	/// <summary>
	/// Plays clip on a free effect channel. With overlap false, a channel already playing the same
	/// clip starts it again instead.
	/// </summary>
	public void PlaySE(AudioClip clip, bool loop = false, float volume = 1f, bool overlap = true)
	{
		if (clip == null) return;
		AudioSource source = null;
		foreach (AudioSource s in seSources)
		{
			if (!overlap && s.isPlaying && s.clip == clip)
			{
				source = s;
				break;
			}
			if (source == null && !s.isPlaying) source = s;
		}
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
			seSources.Add(source);
		}
		source.Stop();
		source.clip = clip;
		source.loop = loop;
		source.volume = seVol * volume;
		source.Play();
	}

	/// <summary>Plays the effect of this asset name, loading it when no loaded type holds it.</summary>
	public void PlaySE(string assetName)
	{
		foreach (KeyValuePair<SoundConfig.SE_Type, string> pair in SoundConfig.SE_Dic)
		{
			if (pair.Value == assetName && GetSeClip(pair.Key) != null)
			{
				PlaySE(pair.Key);
				return;
			}
		}
		AssetBundleManager.Instance.LoadAssetAsync<AudioClip>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.SE), (clip) => { PlaySE(clip); });
	}

	public void StopSe()
	{
		foreach (AudioSource s in seSources) s.Stop();
	}

	public void StopLoopSe()
	{
		foreach (AudioSource s in seSources)
		{
			if (s.loop) s.Stop();
		}
	}

	// ---------- music ----------

	public bool isPlayingBgm
	{
		get { return bgmSource.isPlaying; }
	}

	public AudioClip GetCurrentBgmClip()
	{
		return bgmSource.clip;
	}

	/// <summary>
	/// Plays clip as the looping music from time (from the start when negative), at volume, fading
	/// in over fadeTime seconds.
	/// </summary>
	public void PlayBGM(AudioClip clip, float time = -1f, float volume = 1f, float fadeTime = 0f)
	{
		comboLoopClip = null;
		StartBgm(clip, true, time, volume, fadeTime);
	}

	public void PlayBGM(string assetName)
	{
		AssetBundleManager.Instance.LoadAssetAsync<AudioClip>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.BGM), (clip) => { PlayBGM(clip); });
	}

	/// <summary>Plays the first clip once as the intro, then the last one in a loop.</summary>
	public void PlayComboBGM(AudioClip[] clips, float time = -1f, float volume = 1f, float fadeTime = 0f)
	{
		if (clips == null || clips.Length == 0) return;
		if (clips.Length == 1)
		{
			PlayBGM(clips[0], time, volume, fadeTime);
			return;
		}
		comboLoopClip = clips[clips.Length - 1];
		StartBgm(clips[0], false, time, volume, fadeTime);
	}

	public void PlayComboBGM(string[] assetNames)
	{
		StartCoroutine(LoadComboBGM(assetNames));
	}

	private IEnumerator LoadComboBGM(string[] assetNames)
	{
		AudioClip[] clips = new AudioClip[assetNames.Length];
		for (int i = 0; i < assetNames.Length; i++)
		{
			int index = i;
			yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(AssetBundleNameConverter.GetAssetName(assetNames[i], AssetBundleNameConverter.ASSETTYPE.BGM), (clip) => { clips[index] = clip; });
		}
		PlayComboBGM(clips);
	}

	private void StartBgm(AudioClip clip, bool loop, float time, float volume, float fadeTime)
	{
		if (clip == null) return;
		if (bgmFade != null) StopCoroutine(bgmFade);
		bgmFade = null;
		bgmPlayVol = volume;
		bgmSource.Stop();
		bgmSource.clip = clip;
		bgmSource.loop = loop;
		if (time >= 0f) bgmSource.time = time;
		bgmSource.Play();
		if (fadeTime > 0f)
		{
			bgmFade = StartCoroutine(FadeBgm(0f, bgmPlayVol, fadeTime, false));
		}
		else
		{
			ApplyVolume();
		}
	}

	/// <summary>Stops the music, fading it out over fadeTime seconds.</summary>
	public void StopBgm(float fadeTime = 0f)
	{
		comboLoopClip = null;
		if (bgmFade != null) StopCoroutine(bgmFade);
		bgmFade = null;
		if (fadeTime > 0f && bgmSource.isPlaying)
		{
			bgmFade = StartCoroutine(FadeBgm(bgmPlayVol, 0f, fadeTime, true));
		}
		else
		{
			bgmSource.Stop();
		}
	}

	private IEnumerator FadeBgm(float from, float to, float fadeTime, bool stop)
	{
		float t = 0f;
		while (t < fadeTime)
		{
			t += Time.deltaTime;
			bgmSource.volume = bgmVol * Mathf.Lerp(from, to, t / fadeTime);
			yield return null;
		}
		if (stop) bgmSource.Stop();
		bgmPlayVol = stop ? bgmPlayVol : to;
		ApplyVolume();
		bgmFade = null;
	}

	// ---------- voices ----------

	/// <summary>Plays a card's voice; with stopOther, the navigator's voice stops first.</summary>
	public void PlayVOICE(AudioClip clip, bool stopOther = false)
	{
		if (clip == null) return;
		if (stopOther) naviSource.Stop();
		voiceSource.Stop();
		voiceSource.clip = clip;
		voiceSource.volume = voiceVol;
		voiceSource.Play();
	}

	/// <summary>Plays the navigator's voice; with stopOther, a card's voice stops first.</summary>
	public void PlayNaviVOICE(AudioClip clip, bool stopOther = false)
	{
		if (clip == null) return;
		if (stopOther) voiceSource.Stop();
		naviSource.Stop();
		naviSource.clip = clip;
		naviSource.volume = naviVol;
		naviSource.Play();
	}

	public void PlayNaviVoice(string assetName, bool stopOther = false)
	{
		AssetBundleManager.Instance.LoadAssetAsync<AudioClip>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE), (clip) => { PlayNaviVOICE(clip, stopOther); });
	}

	public void StopVoice()
	{
		voiceSource.Stop();
	}

	public void StopNaviVoice()
	{
		naviSource.Stop();
	}
}

using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules that the screens rest on: the app-wide button lock, the sound settings kept between
// launches, and the guides that show once.
[Collection("PlayerLoopRunner")]
public class ScreenTests : IDisposable
{
	// Builds the app-wide "Singleton" object as its prefab holds it, and a "UI Root".
	static GameObject MakeSingleton()
	{
		GameObject old = GameObject.Find("Singleton");
		if (old != null) UnityEngine.Object.DestroyImmediate(old);
		GameObject singleton = new GameObject("Singleton");
		BtnManager btnManager = singleton.AddComponent<BtnManager>();
		singleton.AddComponent<SoundManager>();
		singleton.AddComponent<AndroidBackButtonMgr>();
		CommonDialogManager dialogManager = singleton.AddComponent<CommonDialogManager>();
		// The prefab hands the dialog manager the app's button lock.
		typeof(CommonDialogManager).GetField("btnManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialogManager, btnManager);
		if (GameObject.Find("UI Root") == null) new GameObject("UI Root");
		return singleton;
	}

	public void Dispose()
	{
		GameObject singleton = GameObject.Find("Singleton");
		if (singleton != null) UnityEngine.Object.DestroyImmediate(singleton);
	}

	[Fact]
	public void ADialogsButtonsActOnceAndOnlyAfterItHasOpened()
	{
		GameObject singleton = MakeSingleton();
		// The lock that the screens take (AppBaseControl.GetBtnManager).
		BtnManager btnManager = singleton.GetComponentInChildren<BtnManager>();
		btnManager.SetUsedBtn(false);
		int okCount = 0;
		CommonDialogData data = new CommonDialogData();
		data.title = "title";
		data.text = "text";
		data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
		data.okCallback = () => okCount++;

		GameObject obj = singleton.GetComponent<CommonDialogManager>().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
		CommonDialog dialog = obj.GetComponent<CommonDialog>();

		// While the window opens, the lock is held: no button of the dialog or the screen acts.
		Assert.True(btnManager.GetUsedBtn());
		dialog.OnClickOk();
		Assert.Equal(0, okCount);

		for (int i = 0; i < 120 && btnManager.GetUsedBtn(); i++) PlayerLoopRunner.RunFrame(1f / 30f);
		Assert.False(btnManager.GetUsedBtn());

		// A double tap runs the callback once: the first tap takes the lock for it.
		dialog.OnClickOk();
		dialog.OnClickOk();
		Assert.Equal(1, okCount);
		Assert.True(btnManager.GetUsedBtn());
	}

	[Fact]
	public void SoundVolumesAreKeptForTheNextLaunchAndTheOptionsMenus()
	{
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.SaveSoundVolume(0.5f, 0.25f, 0.75f, 0.6f);
		// The shop lowers the music alone while a card speaks; the other channels stay.
		sound.SaveSoundVolume(0.1f);

		// The keys that the options menus read (UserConfig, PnlBattleMenu_Dialog).
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("SoundManager_bgm", 1f));
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundManager_se", 1f));
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("SoundManager_voice", 1f));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("SoundManager_naviVoice", 1f));

		SoundManager next = new GameObject("SoundManager").AddComponent<SoundManager>();
		Assert.Equal(0.1f, next.bgmVol);
		Assert.Equal(0.25f, next.seVol);
		Assert.Equal(0.75f, next.voiceVol);
		Assert.Equal(0.6f, next.naviVol);
	}

	[Fact]
	public void ALoopedEffectPlaysOnceWithoutOverlapAndStopsWithTheLoops()
	{
		GameObject go = new GameObject("SoundManager");
		SoundManager sound = go.AddComponent<SoundManager>();
		sound.SaveSoundVolume(1f, 0.5f, 1f, 1f);
		AudioClip clip = Resources.Load<AudioClip>("Sound/ok");
		sound.SetSeClip(SoundConfig.SE_Type.OK, clip);
		Func<int> playing = () => go.GetComponents<AudioSource>().Count(s => s.isPlaying && s.clip == clip);

		sound.PlaySE(SoundConfig.SE_Type.OK, true, 1f, false);
		sound.PlaySE(SoundConfig.SE_Type.OK, true, 1f, false);
		Assert.Equal(1, playing());
		Assert.Equal(0.5f, go.GetComponents<AudioSource>().First(s => s.isPlaying && s.clip == clip).volume);
		// With overlap, a second one plays beside it.
		sound.PlaySE(SoundConfig.SE_Type.OK, true);
		Assert.Equal(2, playing());

		sound.StopLoopSe();
		Assert.Equal(0, playing());
		// An effect whose clip is not loaded plays nothing.
		sound.ClearSeClips();
		sound.PlaySE(SoundConfig.SE_Type.OK, true);
		Assert.Equal(0, playing());
	}

	[Fact]
	public void APagesGuideShowsOnlyTheFirstTime()
	{
		PlayerPrefs.SetInt(ConstData.PrefsTutoFirstPROFILE, 0);
		PlayerPrefs.SetInt(ConstData.PrefsTutoFirstDECK_1, 0);
		GameObject page = new GameObject("PnlProfile");

		Assert.True(PnlFirstTutorial.DispFirstTimeTutorial(page, PnlFirstTutorial.TUTORIAL_DISP_ID.PROFILE));
		Assert.NotNull(page.GetComponentInChildren<PnlFirstTutorial>());
		Assert.False(PnlFirstTutorial.DispFirstTimeTutorial(page, PnlFirstTutorial.TUTORIAL_DISP_ID.PROFILE));
		// Each page keeps its own.
		Assert.True(PnlFirstTutorial.DispFirstTimeTutorial(page, PnlFirstTutorial.TUTORIAL_DISP_ID.DECK_1));
	}

	[Fact]
	public void APageAsksTheMenuForAnotherPageWhichReplacesItAndGivesTheLockBack()
	{
		GameObject singleton = MakeSingleton();
		BtnManager btnManager = singleton.GetComponent<BtnManager>();
		// The scene's objects, as placeholders of their prefabs.
		GameObject loading = Resources.Load("Prefabs/Common/PnlLoading") as GameObject;
		PnlLoading pnlLoading = UnityEngine.Object.Instantiate(loading).GetComponent<PnlLoading>();
		MenuControl menu = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/SceneMenu/Controller")) as GameObject).GetComponent<MenuControl>();
		menu.enabled = false;
		PageBaseControl page = new GameObject("PnlMyPage").AddComponent<PageBaseControl>();
		page.m_PageBaseMenuControl = menu;

		// The tap that asks for the page takes the lock.
		btnManager.SetUsedBtn(true);
		page.gotoPage("Ranking");
		for (int i = 0; i < 5; i++) PlayerLoopRunner.RunFrame(1f / 30f);

		GameObject ranking = GameObject.Find("PnlRanking");
		Assert.NotNull(ranking);
		Assert.Same(menu, ranking.GetComponent<PageBaseControl>().m_PageBaseMenuControl);
		Assert.Equal("Ranking", AppConfig.gotoPageName);
		Assert.False(btnManager.GetUsedBtn());

		// The next switch replaces it.
		ranking.GetComponent<PageBaseControl>().gotoPage("Missions");
		for (int i = 0; i < 5; i++) PlayerLoopRunner.RunFrame(1f / 30f);
		Assert.Null(GameObject.Find("PnlRanking"));
		GameObject missions = GameObject.Find("PnlMissions");
		Assert.NotNull(missions);

		foreach (GameObject go in new[] { pnlLoading.gameObject, menu.gameObject, page.gameObject, missions }) UnityEngine.Object.DestroyImmediate(go);
	}
}

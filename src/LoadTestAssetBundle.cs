/*
 * On each new touch, advances through a fixed list of effect bundle file names, removes the
 * current effect and unloads its bundle, then downloads the named bundle. It instantiates the
 * first prefab in that bundle under effectTop and reassigns each renderer's shader by name. A flag
 * allows only one download at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadTestAssetBundle : MonoBehaviour {
	private string[] fileNames = {
		"Eff_At_001zang.unitydata",
		"Eff_At_002zang.unitydata",
		"Eff_At_003tuki.unitydata",
		"Eff_At_004tuki.unitydata",
		"Eff_At_005blow.unitydata",
		"Eff_At_006blow.unitydata",
		"Eff_At_007nuti.unitydata",
		"Eff_At_008nuti.unitydata",
		"Eff_At_009scra.unitydata",
		"Eff_At_010scra.unitydata",
		"Eff_At_013shoo.unitydata",
		"Eff_At_014shoo.unitydata",
		"Eff_At_015beam.unitydata",
		"Eff_At_016beam.unitydata",
		"Eff_At_017arro.unitydata",
		"Eff_At_018arro.unitydata",
		"Eff_At_023fire.unitydata",
		"Eff_At_023fire_01.unitydata",
		"Eff_At_024fire.unitydata",
		"Eff_At_029thun.unitydata",
		"Eff_At_030thun.unitydata",
		"Eff_Bla_004conc.unitydata",
		"Eff_GAp_001.unitydata",
		"Eff_GAp_002.unitydata",
		"Eff_GAp_002_01.unitydata",
		"Eff_GAp_002_02.unitydata",
		"Eff_GAp_007.unitydata",
		"Eff_GAp_009.unitydata",
		"Eff_GAp_009_01.unitydata",
		"Eff_GAp_009_02.unitydata",
		"Eff_GAp_015.unitydata",
		"Eff_GAt_014.unitydata",
		"Eff_GAt_014_01.unitydata",
		"Eff_GAt_015.unitydata",
		"Eff_GAt_019.unitydata",
		"Eff_GAt_026.unitydata",
		"Eff_GAt_027.unitydata",
		"Eff_GAt_027_01.unitydata",
		"Eff_Key_001guar.unitydata",
	 	"Eff_Key_002impa.unitydata",
		"Eff_Key_004char.unitydata",
		"Eff_Key_005over.unitydata",
		"Eff_Key_005over_01.unitydata",
		"Eff_OAp_001circ.unitydata",
		"Eff_OAp_003mach.unitydata",
		"Eff_OAp_004quic.unitydata",
		"Eff_OAp_007lig.unitydata",
		"Eff_Sta_001up.unitydata",
		"Eff_Sta_002down.unitydata",
		"Eff_Sta_006dama.unitydata",
		"Eff_Sta_007dest.unitydata",
		"Eff_Sta_008viru.unitydata",
		"Eff_U_GAp_001_01.unitydata",
		"Eff_U_Key_005over.unitydata",
		"Eff_japan_ef01.unitydata",
	};

	int currentEffectNo;
	bool execLoadAssetBundle;

	AssetBundle assetBundle;

	/// <summary>
	/// プレハブを配置するTransform
	/// </summary>
	public Transform effectTop;

	void Start() {
	}

	void Update() {
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began) {
			// The index starts at 0 and is raised before loading, so the first touch loads the
			// second name; with 55 names, index 54 plus one gives 55, which wraps to 0.
			currentEffectNo += 1;
			if(currentEffectNo >= fileNames.Length) {
				currentEffectNo -= fileNames.Length;
			}
			DestroyEffect();
			// A touch during a download still advances the index and clears effectTop, but starts
			// no second load.
			if (!execLoadAssetBundle)
			{
				StartCoroutine(LoadAssetBundle());
			}
		}
	}

	IEnumerator LoadAssetBundle()
	{
		string path = "http://assets.example/dev/res/assetbundles/effect/Android/";

		execLoadAssetBundle = true;

		Debug.Log(path + fileNames[currentEffectNo]);

		yield return new WaitWhile(() => !AssetBundleCache.Ready);
	
		// The index is read after the wait, so a touch during the wait changes which file is
		// fetched.
		WWW www = new WWW (path + fileNames[currentEffectNo]);

		yield return www;

		// The flag is reset before throwing so that a later touch can start a new download; the
		// exception ends this coroutine.
		if (www.error != null) {
			execLoadAssetBundle = false;
			throw new UnityException("WWW download had an error:" + www.error);
		}

		assetBundle = www.assetBundle;
		string[] arr = assetBundle.GetAllAssetNames();
		GameObject obj = null;
		// Only the first asset whose name contains .prefab is instantiated; if none matches, obj
		// stays null and nothing is created.
		foreach (string s in arr) {
			Debug.Log (s);
			if(s.Contains(".prefab")){
				//Create
				obj = (GameObject) Instantiate(assetBundle.LoadAsset(s));
				obj.transform.parent = effectTop;
				// Passing false unloads the bundle but keeps the instantiated object alive.
				assetBundle.Unload(false);
				break;
			}
		}

		if (obj != null) {
			ReplaceShaderInPrefab (obj);
		}

		execLoadAssetBundle = false;

		yield return null;
	}

	void ReplaceShaderInPrefab(GameObject go)
	{
		Shader prefabShader;

		Renderer[] goRenderers = go.GetComponentsInChildren<Renderer>();
		for (int i = 0;i < goRenderers.Length; i++) {
			// Looks up a shader with the same name in the running player and assigns it back;
			// reading material gives each renderer its own material instance.
			prefabShader = Shader.Find (goRenderers [i].material.shader.name);
			goRenderers [i].material.shader = prefabShader;
		}
	}

	void DestroyEffect(){
		// Destroy takes effect at the end of the frame, so removing children here does not disturb
		// this loop.
		foreach (Transform s in effectTop)
		{
			Destroy(s.gameObject);
		}

		if(assetBundle != null)
		{
			// Passing true also destroys objects that were loaded from the bundle.
			assetBundle.Unload(true);
			assetBundle = null;
		}
		// Frees assets that lost their last reference through the destroys above.
		Resources.UnloadUnusedAssets();
	}
}

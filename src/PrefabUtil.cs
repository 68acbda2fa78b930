using UnityEngine;

/// <summary>
/// Resources の "Prefabs/" 以下のプレハブを parent の下に作る.
/// </summary>
public static class PrefabUtil
{
	/// <summary>
	/// 例: Load("PnlMyPage", root, "SceneMenu/MyPage") は Resources の "Prefabs/SceneMenu/MyPage" を root の下に "PnlMyPage" として作る.
	/// </summary>
	public static GameObject Load(string name, Component parent, string path)
	{
		GameObject prefab = Resources.Load<GameObject>("Prefabs/" + path);
		if (prefab == null) {
			Debug.LogError("PrefabUtil.Load: no prefab " + path);
			return null;
		}
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		obj.name = name;
		if (parent != null) {
			obj.transform.SetParent(parent.transform, false);
			obj.layer = parent.gameObject.layer;
		}
		return obj;
	}
}

/*
 * Creates the Singleton object from its prefab when none exists yet, then removes this component.
 */
using UnityEngine;

public class LoadObject : MonoBehaviour {
	
	void Awake()
	{
		GameObject singleton = GameObject.Find("Singleton");
		if (singleton==null)
		{
			GameObject prefab = Resources.Load("Prefabs/Common/Singleton") as GameObject;
			GameObject obj = Instantiate(prefab) as GameObject;
			obj.name = "Singleton";
		}
		Destroy(this);
	}

}

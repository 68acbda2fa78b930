/*
 * Marks its GameObject to survive scene changes in Awake, but only when the serialized flag is
 * turned on.
 */
using UnityEngine;

namespace Utage
{
	//エディタ拡張が保存されるように
	[AddComponentMenu("Utage/Lib/Other/DontDestoryOnLoad")]
	/// <summary>
	/// シーン切り替え時にオブジェクトを破棄しないようにするクラス
	/// </summary>
	public class DontDestoryOnLoad : MonoBehaviour
	{
		[SerializeField]
		bool dontDestoryOnLoad;

		void Awake()
		{
			if (dontDestoryOnLoad)
			{
				DontDestroyOnLoad(gameObject);
			}
		}
	}
}

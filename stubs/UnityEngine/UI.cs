// Stand-in for the Unity engine: uGUI (UnityEngine.UI), the event system's namespace and CanvasGroup. Nothing is drawn:
// each element keeps its values.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Slider : UIBehaviour
	{
		[SerializeField] float m_Value;
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	}
}

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft = 0, UpperRight = 2 }

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}
}

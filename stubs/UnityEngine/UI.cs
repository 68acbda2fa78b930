// Stand-in for the Unity engine: uGUI (UnityEngine.UI) and the event system (UnityEngine.EventSystems). Nothing is drawn:
// each element keeps its values; a Slider calls onValueChanged when its value changes, a Button's onClick runs on Press.
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
		public bool used { get; private set; }
		public void Use() { used = true; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public InputButton button { get; set; }
		public int clickCount { get; set; }
		public GameObject pointerPress { get; set; }
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
		public static bool sendNavigationEvents { get; set; } = true;
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public virtual Material material { get; set; }
		public virtual Texture mainTexture { get { return null; } }
		public void SetAllDirty() { }
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { Color c = color; c.a = alpha; color = c; }
	}

	public class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; }
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
		public float lineSpacing { get; set; } = 1f;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get { return sprite; } set { sprite = value; } }
		public Type type { get; set; }
		public float fillAmount { get; set; } = 1f;
		public bool preserveAspect { get; set; }
		public override Texture mainTexture { get { return sprite != null ? sprite.texture : null; } }
		public void SetNativeSize() { }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public override Texture mainTexture { get { return texture; } }
		public void SetNativeSize() { }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }
		public bool IsInteractable() { return interactable && isActiveAndEnabled; }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		// What a click does; the host calls it to press the button.
		public virtual void Press() { if (IsInteractable()) onClick.Invoke(); }
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		float m_Value;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public bool wholeNumbers { get; set; }
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (wholeNumbers) v = Mathf.Round(v);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
		public float normalizedValue { get { return maxValue != minValue ? (value - minValue) / (maxValue - minValue) : 0f; } set { this.value = Mathf.Lerp(minValue, maxValue, value); } }
		public void SetValueWithoutNotify(float input) { m_Value = Mathf.Clamp(input, minValue, maxValue); }
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		bool m_IsOn;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public bool isOn { get { return m_IsOn; } set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); } }
	}
}

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public int sortingOrder { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public static void ForceUpdateCanvases() { }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
}

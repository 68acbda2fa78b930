using UnityEngine;

/// <summary>
/// The base of the shop's buttons: its size and its label. Init_ sets the label's text, alignment
/// and font size; once a size is set, Update puts that size's blur texture (DownLoadManager) on the
/// button's blur as soon as it is loaded.
/// </summary>
public class BtnBase : MonoBehaviour
{
	public enum BUTTONSIZE
	{
		S,
		M,
		L,
		HEADER,
		BACK,
		MAX
	}

	public enum BUTTONLBLSIZE
	{
		S,
		M,
		L,
		MAX
	}

	public enum BUTTONALIGMENT
	{
		LEFT,
		CENTER,
		RIGHT
	}

	// Font sizes of BUTTONLBLSIZE S, M and L.
	private static readonly int[] LBL_FONT_SIZE = { 20, 24, 28 };

	[SerializeField]
	protected UILabel m_Label = null;

	[SerializeField]
	protected UITexture m_Blur = null;

	protected BUTTONSIZE m_ButtonSize = BUTTONSIZE.MAX;
	protected bool m_UseBlur = false;

	protected void Init_(bool useBlur, BUTTONSIZE size, string lblText, BUTTONALIGMENT aligment, BUTTONLBLSIZE lblSize)
	{
		m_UseBlur = useBlur;
		m_ButtonSize = size;
		if (m_Label == null) m_Label = GetComponentInChildren<UILabel>();
		if (m_Label == null) return;
		m_Label.text = lblText;
		switch (aligment)
		{
		case BUTTONALIGMENT.LEFT: m_Label.alignment = NGUIText.Alignment.Left; break;
		case BUTTONALIGMENT.RIGHT: m_Label.alignment = NGUIText.Alignment.Right; break;
		default: m_Label.alignment = NGUIText.Alignment.Center; break;
		}
		if (lblSize != BUTTONLBLSIZE.MAX) m_Label.fontSize = LBL_FONT_SIZE[(int)lblSize];
	}

	public virtual void Update()
	{
		if (!m_UseBlur || m_Blur == null || m_Blur.mainTexture != null || DownLoadManager.self == null) return;
		m_Blur.mainTexture = DownLoadManager.self.GetButtonBlur(m_ButtonSize);
	}
}

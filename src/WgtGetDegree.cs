/*
 * Shows an obtained degree: Init puts the given text in a label and the texture in the icon.
 */
using UnityEngine;

public class WgtGetDegree : MonoBehaviour 
{
	[SerializeField] private UILabel lblText;
	[SerializeField] private UITexture texDegreeIcon;

	void Start()
	{}

	void OnDestroy()
	{
		this.texDegreeIcon = null;
	}

    public void Init(Texture tex,string text)
    {
        this.lblText.text = text;
        this.texDegreeIcon.mainTexture = tex;
    }
}

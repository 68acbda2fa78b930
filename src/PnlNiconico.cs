/*
 * Updates the broadcast buttons and the on-air marker by polling NicoNicoControl every frame.
 * While a broadcast runs, it stores NICO_MODE 1, shows the TV button, and shows the on-air sprite
 * unless the broadcast is paused. Otherwise it hides the TV button and on-air sprite, and shows
 * the start button only when NICO_MODE is above 0. The static self lets SetColor and Update reach
 * the live panel.
 */
using UnityEngine;
using NicoSdk;
using System.Collections;

public class PnlNiconico : MonoBehaviour
{

	public enum PNL_COLOR
	{
		BLUE,
		PURPLE,

		MAX
	}

	[SerializeField]
	private GameObject sprOnAir;

	[SerializeField]
	private GameObject btnStart;

	[SerializeField]
	private GameObject btnTVChan;

	[SerializeField]
	private GameObject sprPreview;

	PNL_COLOR pnlColor = PNL_COLOR.BLUE;
	static PnlNiconico self = null;

	private void Awake()
	{
		self = this;
	}

	private void Start()
	{
		btnStart.SetActive( true );
		// The first poll runs inside this call, so the start button is at once replaced by the
		// result of the NICO_MODE check.
		StartCoroutine("polling");
	}

	private void Destory()
	{
		self = null;
	}
	
	private IEnumerator polling()
	{
		while (true)
		{
			DispUpdate();
			yield return null;
		}
	}

	private void DispUpdate()
	{

		if (NicoNicoControl.self.getPublishingFlag())
		{
			PlayerPrefs.SetInt("NICO_MODE", 1);

			btnTVChan.SetActive(true);
			btnStart.SetActive(false);

			if ( NicoNicoControl.self.getPublishingPausedFlag() ) 
			{
				sprOnAir.SetActive( false );
			}
			else
			{
				sprOnAir.SetActive( true );
			}

			// Without an SDK camera the preview sprite is hidden; with one, the sprite is left as
			// it is.
			if( NicoNico.SharedInstance.Camera != null )
			{

			}
			else
			{
				sprPreview.SetActive( false );
			}
		}
		else
		{
			bool flag = PlayerPrefs.GetInt("NICO_MODE", 0) > 0;

			btnStart.SetActive( flag );
			btnTVChan.SetActive(false);

			sprOnAir.SetActive(false);
			sprPreview.SetActive(false);
		}
	}

	public static void Update()
	{
		if (self)
		{
			self.DispUpdate();
		}
	}

	public static void SetColor(PNL_COLOR _color = PNL_COLOR.BLUE)
	{
		if (self)
		{
			self.pnlColor = _color;

			// Purple uses sprites 03 and 04, and any other colour uses 01 and 02; the display is
			// refreshed right after.
			if( self.pnlColor == PNL_COLOR.PURPLE )
			{
				self.btnStart.GetComponent<UIButton>().normalSprite = "button_nico_03";
				self.btnTVChan.GetComponent<UIButton>().normalSprite = "button_nico_04";
			}
			else
			{
				self.btnStart.GetComponent<UIButton>().normalSprite = "button_nico_01";
				self.btnTVChan.GetComponent<UIButton>().normalSprite = "button_nico_02";
			}

			self.DispUpdate();
		}
	}

    public void OnClickTVChan()
    {
        NicoNicoControl.self.ShowPublishMenu();

    }

	public void OnClickStart()
	{
		NicoNicoControl.self.ShowPortalView();
		// The start button is hidden at once; the next poll sets it again from the broadcast
		// state.
		btnStart.SetActive( false );
	}

	public void OnPreviewDrag()
	{
		DispUpdate();
	}
}

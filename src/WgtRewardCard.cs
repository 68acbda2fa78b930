/*
 * Shows a reward card that can be flipped to its under side and tapped to open a full-screen view.
 * Init stores the name with the count, both textures and the card id. StartChangeUnderEffect
 * rotates the card, appends a suffix to the name and swaps textures as the card passes 90° and
 * 270°. OnFinishedTurnCard stops the swap loop.
 */
using UnityEngine;
using System.Collections;
public class WgtRewardCard : MonoBehaviour
{
	[SerializeField]
	private UILabel lblItemName;
	
	[SerializeField]
	private UITexture texItemIcon;
	
	[SerializeField]
	private Texture texdefaultCard;
	
	private TweenRotation tweenRotCard;
	private Texture texAfterCard;
	private int cardID;
	private string[] underSideName = new string[4];

	void Start()
	{
		this.tweenRotCard = this.texItemIcon.GetComponent<TweenRotation>();

		this.underSideName[0] = "(";
		this.underSideName[1] = "U";
		this.underSideName[2] = "S";
		this.underSideName[3] = ")";
	}

	void OnDestroy()
	{
		this.texItemIcon = null;
	}

    public void Init(PresentItemData data,SoundManager sound)
    {
		this.lblItemName.text = data.itemName + "  ×  " + string.Format("{0:#,##0}", data.itemNum);
		this.texItemIcon.mainTexture = data.texIcon;
		this.texAfterCard = data.texUnderSideCard;
		// Kept for OnClickCard; the -1 default from PresentItemData disables the tap.
		this.cardID = data.cardID;
	}

	public void StartChangeUnderEffect()
	{
		this.StartCoroutine("ChangeUnderEffect");
		this.StartCoroutine("UpdateCard");
	}

	IEnumerator ChangeUnderEffect()
	{
		yield return new WaitForSeconds(0.5f);
		//カードをひっくり返す
		this.tweenRotCard.enabled = true;
		this.tweenRotCard.ResetToBeginning();

		int nameCnt = 0;

		while(nameCnt < this.underSideName.Length)
		{
			this.lblItemName.text += this.underSideName[nameCnt];
			yield return new WaitForSeconds(0.4f);
			nameCnt++;
		}
	}

	IEnumerator UpdateCard()
	{
		float changeTexRot_Y = 90.0f;
		while(true) {
			//アイテムテクスチャの角度が変わったら裏面のテクスチャに変えていく
			if(changeTexRot_Y <= this.texItemIcon.gameObject.transform.localEulerAngles.y) {

				if(texItemIcon.flip == UIBasicSprite.Flip.Nothing) {
					texItemIcon.flip = UIBasicSprite.Flip.Horizontally;
					this.texItemIcon.mainTexture = this.texdefaultCard;

				} else {
					texItemIcon.flip = UIBasicSprite.Flip.Nothing;
					this.texItemIcon.mainTexture = this.texAfterCard;

				}

				if(changeTexRot_Y == 90.0f) {
					changeTexRot_Y = 270.0f;
				} else {
					changeTexRot_Y = 360.0f;
				}
			}

			if(changeTexRot_Y == 360.0f) {
				if(this.texItemIcon.gameObject.transform.localEulerAngles.y < 270.0f) {
					changeTexRot_Y = 90.0f;
				}
			}

			yield return null;
		}
	}

	/// <summary>
	/// カード反転終了
	/// </summary>
	public void OnFinishedTurnCard()
	{
		this.StopCoroutine("UpdateCard");
	}

	public void OnClickCard()
	{
		if (this.cardID >= 0)
		{
			// The top panel is taken to be four levels above this widget.
			var mySceneTopTransForm = this.gameObject.transform.parent.parent.parent.parent;
			var mySceneTopPanel = mySceneTopTransForm.GetComponent<UIPanel>();
			var generateObj = FullScreenCardPanelController.CreateGameObject(this.cardID);
			var generatePanel = generateObj.GetComponent<UIPanel>();
			generateObj.transform.parent = mySceneTopTransForm;
			// Adds the scene panel's depth so the full-screen view draws above it, e.g. 5 + 10
			// gives 15.
			generatePanel.depth += mySceneTopPanel.depth;
			generateObj.transform.Reset();
		}
	}
}

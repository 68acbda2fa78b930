/*
 * Shows a received card and, for an even card id, flips it to its under side. Init sets the name,
 * count and icon; for even ids it also spawns the bird effect, which calls StartChangeUnderEffect
 * after its up-and-back move. That starts the logo turn on the parent PnlPresentDialog, the card
 * rotation and a loop that swaps the texture as the card passes edge-on. OnFinishedTurnCard stops
 * the loop.
 */
using UnityEngine;
using System.Collections;


public class WgtGetCard : MonoBehaviour
{
	[SerializeField]
	private UILabel lblItemName;
	
	[SerializeField]
	private UILabel lblItemNum;
	
	[SerializeField]
	private UITexture texItemIcon;
	
	[SerializeField]
	private Texture texdefaultCard;
	
	private TweenRotation tweenRotCard;
	private Texture texAfterCard;
	/// <summary>
	/// Suffix characters appended to the name one by one during the flip, giving e.g. Name(US).
	/// </summary>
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
        this.lblItemName.text = data.itemName;
        // Counts use thousands grouping, e.g. 12345 shows as ×  12,345.
        this.lblItemNum.text = "×  " + string.Format("{0:#,##0}",data.itemNum);
		this.texItemIcon.mainTexture = data.texIcon;

		if (data.cardID % 2 == 0) {
			texAfterCard = data.texUnderSideCard;
			GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Common/PresentDialog/PnlGetUnderCardEffect"));
			// Parented under the root of the name label's hierarchy, at its origin.
			obj.transform.parent = this.lblItemName.root.transform;
			obj.transform.transform.localPosition = Vector3.zero;
			obj.transform.transform.localScale = Vector3.one;
			obj.GetComponent<PnlGetUnderCardEffect>().Init(this, sound);
        }
    }

	public void StartChangeUnderEffect()
	{
		this.StartCoroutine("ChangeUnderEffect");
		this.StartCoroutine("UpdateCard");
	}

	IEnumerator ChangeUnderEffect()
	{
		yield return new WaitForSeconds(0.5f);
		//ロゴの角度を変える
		this.GetComponentInParent<PnlPresentDialog>().StartChangeLogo();
		yield return new WaitForSeconds(0.2f);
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
}

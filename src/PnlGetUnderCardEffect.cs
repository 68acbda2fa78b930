/*
 * Plays a bird animation over the card widget when a card with an under side is received, then
 * hands control back to that widget. Init starts StarUpBird, which raises the bird 340 units from
 * where it stands. The up tween's finish handler sends the bird back down the first time. The
 * second time it shows the walking bird, starts the card flip in WgtGetCard and cycles the walk
 * frames. OnFinishedWalkBird then destroys the whole effect object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 引き継ぎカードを受け取った際に表示される演出ウィンドウ
/// </summary>
public class PnlGetUnderCardEffect : MonoBehaviour 
{
	/// <summary>
	/// 鳥が歩く演出
	/// </summary>
	[SerializeField] private TweenPosition tweenWalkBird;

	/// <summary>
	/// 鳥が下から上がって戻る演出
	/// </summary>
	[SerializeField] private TweenPosition tweenUpBird;

	private WgtGetCard wgtGetCard;
	private UISprite sprWalkBird;

	/// <summary>
	/// Counts runs of OnFinishedUpBird; the value 2 marks the end of the up-and-back move.
	/// </summary>
	private int tweenUpCnt = 0;

	void Start()
	{
		this.sprWalkBird = this.tweenWalkBird.GetComponent<UISprite>();
	}

    private void Destroy()
    {
        this.StopCoroutine("UpdateWalkBird");
    }

    public void Init(WgtGetCard wgt,SoundManager sound)
    {
		this.StartCoroutine("StarUpBird");

		this.wgtGetCard = wgt;
	}

	/// <summary>
	/// 鳥が下から出てくるまでの処理
	/// </summary>
	IEnumerator StarUpBird()
	{
		yield return null;

		// The endpoints come from the current position, so the rise is relative: a bird at y =
		// -200 moves to y = 140.
		this.tweenUpBird.from.y = this.tweenUpBird.gameObject.transform.localPosition.y;
		this.tweenUpBird.to.y = this.tweenUpBird.gameObject.transform.localPosition.y + 340;
		this.tweenUpBird.enabled = true;
		this.tweenUpBird.ResetToBeginning();

		yield return new WaitForSeconds(0.7f);
		SoundManager.Instance.PlaySE(SoundConfig.SE_Dic[SoundConfig.SE_Type.CHIKIN]);
	}

	/// <summary>
	/// 鳥が戻ってきた後の処理
	/// (鳥が足を動かす)
	/// </summary>
	IEnumerator UpdateWalkBird()
	{
		while (true) {
			yield return new WaitForSeconds(0.1f);
			if (this.sprWalkBird.spriteName == "chicken_02") {
				this.sprWalkBird.spriteName = "chicken_03";
			} else {
				this.sprWalkBird.spriteName = "chicken_02";
			}
		}
	}

	/// <summary>
	/// TweenUpBirdの終了処理
	/// </summary>
	public void OnFinishedUpBird()
	{
		this.tweenUpCnt++;

		if(this.tweenUpCnt == 2)
		{
			this.tweenWalkBird.gameObject.SetActive(true);
			this.wgtGetCard.StartChangeUnderEffect();
			this.StartCoroutine("UpdateWalkBird");
		}
		else
		{
			//鳥が上から元の位置に戻る処理
			Vector3 tmp = this.tweenUpBird.to;
			Vector3 tmpfrom = this.tweenUpBird.from;
			this.tweenUpBird.from = tmp;
			this.tweenUpBird.to = tmpfrom;
			this.tweenUpBird.delay = 0.5f;
			this.tweenUpBird.enabled = true;
			this.tweenUpBird.ResetToBeginning();
		}
	}

	/// <summary>
	/// TweenWalkBirdの終了処理
	/// </summary>
	public void OnFinishedWalkBird()
	{
		Destroy(this.gameObject);
	}
}

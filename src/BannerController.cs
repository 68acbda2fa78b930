/*
 * Drives a horizontally wrapping banner carousel, with a row of indicator dots, using NGUI
 * components. Add starts an asynchronous texture load for each banner; when the texture arrives it
 * creates the banner (plus a copy at index + 2 in two-banner mode) and a dot, re-sorts and wraps
 * the grid, and recenters on CenterIndex. Update pages forward once AutoScollTime seconds pass
 * without a SetCenter call, since SetCenter resets the timer. Centering caused by the user's drag
 * comes back through OnBannerCenter. Reset clears everything before a fresh series of Add calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// バナースクロールコントローラー
/// </summary>
public class BannerController : MonoBehaviour
{
	[SerializeField]
	private GameObject GridRoot;

	[SerializeField]
	private GameObject DotRoot;

	[SerializeField]
	private GameObject BannerPrefab;

	[SerializeField]
	private GameObject DotPrefab;

	[SerializeField]
	private UIScrollView ScrollView;

	[SerializeField]
	private float AutoScollTime = 3.0f;

	/// <summary>
	/// Number of Add calls so far; it grows at request time, not when the texture arrives, so a
	/// failed load leaves a gap in the index keys.
	/// </summary>
	private int Count;

	private int CenterIndex;

	private float ScrollTimer;

	private Dictionary<int, GameObject> BannerDictionary = new Dictionary<int, GameObject>();

	private bool TwoBannerModeFlag;

	private Dictionary<int, UISprite> DotDictionary = new Dictionary<int, UISprite>();

	private UIWrapContent WarpContent;

	private UICenterOnChild CenterOnChild;

	private UIGrid DotGrid;

	private Action<int, int> BannerClickEvent;

	void Awake()
	{
		WarpContent = GridRoot.GetComponent<UIWrapContent>();
		CenterOnChild = GridRoot.GetComponent<UICenterOnChild>();
		DotGrid = DotRoot.GetComponent<UIGrid>();
		CenterOnChild.onCenter = (OnBannerCenter);
	}

	void Update()
	{
		ScrollTimer += Time.deltaTime;

		// Once reached, the timer is cleared inside SetCenter only if the target banner exists.
		if (this.ScrollTimer > AutoScollTime)
		{
			MovePage(1);
		}
	}

	/// <summary>
	/// 横にスクロール
	/// </summary>
	public void OnClickNextPageButton()
	{
		MovePage(1);
	}

	/// <summary>
	/// 前のページへスクロール
	/// </summary>
	public void OnClickPrevPageButton()
	{
		MovePage(-1);
	}

	/// <summary>
	/// バナークリック時に飛んでくるイベント
	/// </summary>
	/// <param name="action"></param>
	public void SetBannerClickEvent(Action<int, int> action)
	{
		this.BannerClickEvent = action;
	}

	/// <summary>
	/// スクロールロック
	/// </summary>
	/// <param name="flag"></param>
	public void SetScrollLock(bool flag)
	{
		ScrollView.enabled = !flag;
	}

	/// <summary>
	/// 2つのバナー画像モードを設定
	/// </summary>
	/// <param name="flag"></param>
	public void SetTwoBannerMode(bool flag)
	{
		this.TwoBannerModeFlag = flag;
	}

	/// <summary>
	/// バナーをリセットしてリストを初期化
	/// 一つも読み込まれてないような状態にします
	/// </summary>
	public void Reset()
	{
		Count = 0;
		CenterIndex = 0;
		foreach (var banner in BannerDictionary.Values)
		{
			GameObject.Destroy(banner);
		}
		BannerDictionary.Clear();
		foreach (var dot in DotDictionary.Values)
		{
			GameObject.Destroy(dot.gameObject);
		}
		DotDictionary.Clear();
		ScrollView.enabled = true;
		TwoBannerModeFlag = false;
	}

	public void Add(MyPageInitDataPack.BannerData data)
	{
		string createBannerPath = "bnr_" + data.assetId;
		// The index is taken before the load, so banners keep request order even if textures
		// finish out of order.
		int index = this.Count++;

		// アセット名に対応したファイルを読み込む
		AssetBundleManager.Instance.LoadAssetAsync<Texture>(
			AssetBundleNameConverter.GetAssetName(createBannerPath, AssetBundleNameConverter.ASSETTYPE.BANNER),
			(asset) =>
			{
				if (asset != null)
				{
					GameObject banner = CreateBanner(index, data, asset);
					BannerDictionary[index] = banner;

					if (TwoBannerModeFlag)
					{
						// With two banners at 0 and 1, the copies land at 2 and 3, giving four
						// wrap children.
						banner = CreateBanner(index + 2, data, asset);
						BannerDictionary[index + 2] = banner;
					}

					banner = (GameObject)GameObject.Instantiate(DotPrefab);
					// The dot's name is the index, matching its banner.
					banner.name = index.ToString();
					banner.transform.SetParent(DotRoot.transform);
					banner.transform.Reset();

					DotDictionary[index] = banner.GetComponent<UISprite>();

					WarpContent.SortAlphabetically();
					WarpContent.WrapContent();
					DotGrid.Reposition();

					// Re-applies centering so the new dot gets the right color.
					SetCenter(CenterIndex);
				}
			},
			false);
	}

	private GameObject CreateBanner(int index, MyPageInitDataPack.BannerData data, Texture texture)
	{
		var banner = (GameObject)GameObject.Instantiate(BannerPrefab);
		banner.name = index.ToString();
		banner.transform.SetParent(GridRoot.transform);
		banner.transform.Reset();
		banner.GetComponent<BtnMyPageBanner>().Init((Texture2D)texture);

		// NGUI resolves OnClickBanner by name, so it must stay public with the same signature; the
		// two parameters are filled in order with kind and linkId.
		EventDelegate ed = new EventDelegate(this, "OnClickBanner");
		ed.parameters[0].value = data.kind;
		ed.parameters[1].value = data.linkId;
		banner.GetComponent<UIButton>().onClick.Add(ed);

		return banner;
	}

	public void OnClickBanner(int kind, int linkId)
	{
		if (this.BannerClickEvent != null)
		{
			this.BannerClickEvent(kind, linkId);
		}
	}

	private void OnBannerCenter(GameObject obj)
	{
		// The banner's name holds its index; a non-numeric name throws here.
		int index = int.Parse(obj.name);

		if (this.CenterIndex != index)
		{
			this.CenterIndex = index;
			SetCenter(this.CenterIndex);
		}
	}

	public void SetCenter(int index)
	{
		// Indices whose texture is not loaded are skipped, leaving the timer running.
		if (BannerDictionary.ContainsKey(index))
		{
			this.CenterOnChild.CenterOn(BannerDictionary[index].transform);
			UpdateDotColor(index);
			this.ScrollTimer = 0.0f;
		}
	}

	public void MovePage(int num)
	{
		if (this.Count <= 0)
		{
			return;
		}

		int count = this.TwoBannerModeFlag ? this.Count * 2 : this.Count;
		// Adding count keeps the value non-negative for num = -1, e.g. Count 3, CenterIndex 0: (0
		// + 3 - 1) % 3 = 2.
		this.CenterIndex = (this.CenterIndex + count + num) % count;
		SetCenter(this.CenterIndex);
	}

	/// <summary>
	/// ドットの色を変更
	/// </summary>
	/// <param name="centerIndex"></param>
	private void UpdateDotColor(int centerIndex)
	{
		// In two-banner mode, positions 2 and 3 map back to dots 0 and 1.
		int realCenterIndex = this.TwoBannerModeFlag ? centerIndex % 2 : centerIndex;

		for (var i = 0; i < Count; ++i)
		{
			if (this.DotDictionary.ContainsKey(i))
			{
				this.DotDictionary[i].color = (realCenterIndex == i) ? Color.white : Color.gray;
			}
		}
	}
}

/*
 * Registers sellable items with the device store and buys them through one ShopObject, reached by
 * the lazily made Instance. InitializePurchasing must run first: it builds the ShopObject and
 * hands it the items as JSON. Until then Purchase answers NOT_CONNECT. Purchase turns the store's
 * status into STAT for the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// アプリ内課金の窓口. 端末のストアへは ShopObject(GoogleBilling)を通す.
/// ストアの結果を STAT にして呼び出し側へ返す. 購入が通ったかどうかはストアだけが決める.
/// </summary>
public class Purchaser
{
	public enum STAT
	{
		OK,						// 購入できた
		CANCEL,					// 利用者が取り消した
		NOT_CONNECT,			// ストアにつながらない
		NOT_CONNECT_PURCHASE,	// 購入の途中で切れた
	}

	static Purchaser instance;

	ShopObject shopObject;

	public static Purchaser Instance
	{
		get {
			if (instance == null) {
				instance = new Purchaser();
			}
			return instance;
		}
	}

	/// <summary>
	/// 買える商品をストアに登録する. productPrefix はストアの商品IDの前に付く.
	/// </summary>
	public void InitializePurchasing(List<StoreData> storeData, string productPrefix)
	{
		List<ShopObject.ShopItem> items = new List<ShopObject.ShopItem>();
		foreach (StoreData data in storeData) {
			ShopObject.ShopItem item = new ShopObject.ShopItem();
			item.item_code = data.item_code;
			item.name = data.name;
			item.num = data.item_num;
			items.Add(item);
		}
		// Made only once, on an object kept across scene loads; later calls register the new item
		// list on the same ShopObject.
		if (shopObject == null) {
			GameObject obj = new GameObject("Purchaser");
			Object.DontDestroyOnLoad(obj);
			shopObject = obj.AddComponent<ShopObject>();
		}
		shopObject.Init(JsonMapper.ToJson(items));
		shopObject.SetBaseUrl(UserConfig.html_base, productPrefix, Platform.userAgent, UserConfig.GetSID());
	}

	/// <summary>
	/// item_code を買う. 結果は callback に渡す.
	/// </summary>
	public void Purchase(string item_code, System.Action<STAT> callback)
	{
		// Answers at once, before the store is asked, when nothing is registered or the device has
		// no network.
		if (shopObject == null || Application.internetReachability == NetworkReachability.NotReachable) {
			callback(STAT.NOT_CONNECT);
			return;
		}
		int result = shopObject.Buy(item_code, UserConfig.GetSID(), (ShopObject.SHOP_STAT stat) => {
			switch (stat) {
			case ShopObject.SHOP_STAT.OK:
				callback(STAT.OK);
				break;
			case ShopObject.SHOP_STAT.CANCEL:
				callback(STAT.CANCEL);
				break;
			// A store status other than OK or CANCEL counts as a purchase cut off partway.
			default:
				callback(STAT.NOT_CONNECT_PURCHASE);
				break;
			}
		});
		// ストアの部品が無い
		if (result < 0) {
			callback(STAT.NOT_CONNECT);
		}
	}
}

/*
 * Loads the in-app shop once and then passes purchase calls and the active flag through to a
 * ShopObject component. InitInApp posts a ShopList request through the scene's Connect component.
 * The GetShopCode callback parses the reply into jsonData, which the coroutine reads once the post
 * has been yielded. If the status is "ok", the item list is reduced to code, name and count and
 * passed to a new ShopObject as JSON. The coroutine then waits for purchase verification and a
 * currency code before keeping the object under "Singleton". Buy needs that object to exist;
 * active tolerates its absence.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class ShopInfo
{
	public class ShopCode {
		public List <ItemList> item_list;
		public string          status;
		public string          callback_url;
	}
	public class ItemList {
		public string item_code;
		public string name;
		public string item_num;
		public string icon_name;
		public string desc;
		public string pay_num;
	}

	private static Connect            connectControl;
	private static string             shopCodeJson;
	private static string             currencyCode;
	public  static ShopCode           response  = null;
	private static ShopObject         shopObject = null;
	/// <summary>
	/// Shared between GetShopCode, which writes it when the request finishes, and InitInApp, which
	/// reads it after the post completes.
	/// </summary>
	private static JsonData           jsonData;

	/// <summary>
	/// The body runs only while shopObject is null, so calls after a success do nothing, and a
	/// request or status failure leaves it null so a later call retries.
	/// </summary>
	public static IEnumerator InitInApp(string session) {
		if(shopObject == null) {
			List<ShopObject.ShopItem> item_lists = new List<ShopObject.ShopItem>();

			connectControl = GameObject.Find("Singleton").GetComponentInChildren<Connect>();

			// GetShopCode is the status callback that fills jsonData with the parsed reply.
			Connect.WaitForPost post = new Connect.WaitForPost(
				ConnectConfig.ApiType.ShopList,
				Connect.ResultType.JSON,
				true,
				false,
				GetShopCode,
				null,
				3f
			);
			yield return post;

			// On any error no response is built and jsonData is not read.
			if(post.con.errorType != Connect.ErrorType.Success) {
				yield break;
			}

			response = new ShopInfo.ShopCode();
			response.status   = jsonData["status"].ToString();
			response.item_list = new List<ShopInfo.ItemList>();

			for(int i = 0; i < jsonData["item_list"].Count; i++) {
				ShopInfo.ItemList item = new ShopInfo.ItemList();
				item.item_code  = jsonData["item_list"][i]["item_code"].ToString();
				item.icon_name  = jsonData["item_list"][i]["icon_name"].ToString();
				item.name       = jsonData["item_list"][i]["name"].ToString();
				// desc is the only field checked for null; when it is absent, item.desc stays
				// null.
				if(jsonData["item_list"][i]["desc"] != null) {
					item.desc   = jsonData["item_list"][i]["desc"].ToString();
				}
				item.pay_num    = jsonData["item_list"][i]["pay_num"].ToString();
				item.item_num   = jsonData["item_list"][i]["item_num"].ToString();
				response.item_list.Add(item);
				item = null;
			}

			// The status is checked after the list is built, so response is filled even for a
			// non-"ok" reply, but no ShopObject is created.
			if(response.status != "ok")
				yield break;

			foreach (ShopInfo.ItemList code in response.item_list) {
				ShopObject.ShopItem item = new ShopObject.ShopItem();
				item.item_code = code.item_code;
				item.name      = code.name;
				// item_num arrives as text, for example "10" becomes 10, and int.Parse throws if
				// it is not an integer.
				item.num       = int.Parse( code.item_num );
				item_lists.Add(item);
			}
			// ShopObject.Init receives a JSON array holding only item_code, name and num per item.
			string item_json = JsonMapper.ToJson(item_lists);
			shopObject = new GameObject("ShopObject").AddComponent<ShopObject>();
			shopObject.Init( item_json );
			shopObject.SetBaseUrl( UserConfig.html_base, UserConfig.productPrefix, Platform.userAgent, session );
			shopObject.SetMessage(Localization.Get("NativeShop.SuccessAndroid"),
									Localization.Get("NativeShop.Cancel"),
									Localization.Get("NativeShop.Error"),
									Localization.Get("Shop.Title"));
			shopObject.VerifyPurchase(session);
			while(shopObject.isVerifyPurchase() == false) yield return null;
			currencyCode = null;
			while(currencyCode == null) {
				currencyCode = shopObject.getCurrencyCode();
				yield return null;
			}
			GameObject go = GameObject.Find("Singleton");
			shopObject.transform.parent = go.transform;
		}
		yield return null;
	}

	private static void GetShopCode(
		ConnectStatus stat,
		ref ConnectContainer container) {
		switch( stat ) {
			case ConnectStatus.INIT:
				break;
			case ConnectStatus.VALIDATE:
				break;
			
			case ConnectStatus.FINISH:
				string json = container.text;
				jsonData = JsonMapper.ToObject(json);
				break;
			
			case ConnectStatus.ERROR:
				break;
		}
	}
	private static void SetCurrencyCode(
		ConnectStatus stat,
		ref ConnectContainer container) {
		switch( stat ) {
			case ConnectStatus.INIT:
				container.post.Add("country", currencyCode);
				break;
			case ConnectStatus.VALIDATE:
				break;
			
			case ConnectStatus.FINISH:
				break;
			
			case ConnectStatus.ERROR:
				break;
		}
	}
	////////////////////////
	/// 購入
	////////////////////////
	public static int Buy( string item_code, string session, ShopCallback callback = null) {
		// Requires a ShopObject created by a successful InitInApp, and turns off the back button
		// before delegating.
		Platform.IsEnableBackButton = false;
		shopObject.Buy( item_code, session, callback );
		return 0;
	}
	/// <summary>
	/// Before the shop object exists, the getter reports 0 and the setter ignores the value.
	/// </summary>
	public static int active {
		get {
			if(shopObject == null){
				return 0;
			}
			return shopObject.GetActive();
		}
		set {
			if(shopObject == null)
				return;
			shopObject.SetActive( value );
		}
	}
}

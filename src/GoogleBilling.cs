/*
 * Connects Unity code to an Android Java shop plugin. Init turns a JSON item list into a
 * comma-separated string of item codes, creates the Java object and passes it this GameObject's
 * name along with the codes. Every other method forwards to that object and, while it is absent,
 * does nothing or returns -1, false or null. Buy stores the callback that ShopDialogClose later
 * calls with the status string mapped to SHOP_STAT, so Init must succeed before any other call has
 * an effect.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public delegate void ShopCallback(ShopObject.SHOP_STAT status);

public class ShopObject : MonoBehaviour {
    public enum SHOP_STAT {
		NONE = 0,
		INIT,
		OK,
		CANCEL
	};
	private ShopCallback shopCallback = null;

	private AndroidJavaObject shop = null;
    private static Dictionary<string,int> cf;

    void Start() {
	}

    void Update() {
	}

    public void Init(string json_shoplist)
    {
        try
        {
            string arg0;
            arg0 = string.Empty;
            List<ShopItem> shoplist = JsonMapper.ToObject<List<ShopItem>>(json_shoplist);
            foreach (ShopItem item in shoplist)
            {
                arg0 += item.item_code + ",";
            }
            // Drops the trailing comma, so codes "a" and "b" become "a,b," and then "a,b". An
            // empty list leaves the string empty, Substring throws, the catch logs it, and no
            // plugin is created.
            arg0 = arg0.Substring(0, arg0.Length - 1);

            shop = new AndroidJavaObject("jp.epics.googleplay.ShopPlugin");

            // If the plugin reports it was not created, it is destroyed and the field is cleared,
            // which turns every later call into a no-op.
            if (shop.Call<bool>("isCreate") != true)
            {
                shop.Call("Destroy");
                shop = null;
                return;
            }
            shop.Call("Init", this.name, arg0);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    void OnDestroy()
    {
        if (shop == null)
        {
            return;
        }
        shop.Call("Destroy");
    }

    public void SetBaseUrl(string url, string product_prefix, string user_agent = null, string session = null)
    {
        if (shop == null)
        {
            return;
        }
        shop.Call("SetBaseUrl", url, product_prefix, user_agent);
    }

    public void SetMessage(string success, string cancel, string error, string title)
    {
        if (shop == null)
        {
            return;
        }
        shop.Call("SetMessage", success, cancel, error, title);
    }

    public int Buy(string item_code, string session,ShopCallback callback = null)
    {
        int result = 0;
        // The callback is replaced before the null check, so even a Buy that returns -1 changes
        // what ShopDialogClose will call, and passing null clears it.
        shopCallback = callback;
        if (shop == null)
        {
            return -1;
        }
        result = shop.Call<int>("Buy", item_code, session);
		return result;
    }

    public void SetActive(int val)
    {
        if (shop == null)
        {
            return;
        }
        shop.Call("SetActive", val);
    }

    public int GetActive()
    {
        int result = 0;
        if (shop == null)
        {
            return -1;
        }
        result = shop.Call<int>("GetActive");
        return result;
    }

    public void VerifyPurchase(string session)
    {
        Debug.Log("VerifyPurchase");
        if (shop == null)
        {
            return;
        }
       shop.Call("VerifyPurchase", session);
    }

    // Check purchase is verified
    public bool isVerifyPurchase()
    {
        Debug.Log("VerifyPurchase");
        int result = 0;
        if (shop == null)
        {
            // With no plugin, result is still 0, so this returns false.
            return result != 0;
        }
        result = shop.Call<int>("isVerifyPurchase");
        return result != 0;
    }

    // Get CurrencyCode
    public string getCurrencyCode()
    {
        Debug.Log("getCurrencyCode");
        string result = null;
        if (shop == null)
        {
            return result;
        }
        result = shop.Call<string>("getCurrencyCode");
        return result;
    }

    public void ShopDialogClose(string active)
    {
        if (shopCallback != null)
        {
            SHOP_STAT s = ShopObject.SHOP_STAT.NONE;
            // Any string other than the four listed leaves the status at NONE.
            switch (active)
            {
                case "NONE": s = ShopObject.SHOP_STAT.NONE; break;
                case "INIT": s = ShopObject.SHOP_STAT.INIT; break;
                case "OK": s = ShopObject.SHOP_STAT.OK; break;
                case "CANCEL": s = ShopObject.SHOP_STAT.CANCEL; break;
            }
            shopCallback(s);
        }
    }

    #region Json
    public class ShopItem
    {
        public string item_code;
        public int    num;
        public string name;
    }
    #endregion
};

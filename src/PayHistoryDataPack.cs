/*
 * Plain containers that the purchase history screen fills from the msgpack reply: an outer
 * wrapper, one page of results with its paging counts, and the per-item rows.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チップ購入履歴データPack.
/// </summary>
public class PayHistoryDataPack {
    public PayHistoryItemDataPack data = null;
}

/// <summary>
/// チップ購入履歴データPack.
/// </summary>
public class PayHistoryItemDataPack {
    public int limit = 0;
    public int allCount = 0;
    public List<PayHistoryItemData> list = null;
}

/// <summary>
/// チップ購入履歴アイテムデータ.
/// </summary>
public class PayHistoryItemData {
    public string name  = null;
    public string price = null;
    public int itemId = 0;
    public int itemCategory = 0;
    public string date  = null;
    public Texture texIcon = null;
}

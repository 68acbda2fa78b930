/*
 * Holds one store entry's id, code, display text and two counts.
 */
using UnityEngine;

public class StoreData
{
	public int store_id;
	public string item_code;
	public string icon_name;
	public string name;
	public string desc;
	public int pay_num;
	public int item_num;
}

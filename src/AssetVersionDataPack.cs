/*
 * Holds a list of asset entries, each pairing a name with an unsigned version number.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetVersionDataPack
{
	public List<AssetVersionItemData> itemList;
}

public class AssetVersionItemData
{
	public string name;
	public uint version;
}

using UnityEngine;

/// <summary>
/// ShopButton が押されて離されたときに、そのボタンの GameObject を渡して呼ぶ.
/// </summary>
public delegate void ShopButtonCallBack(GameObject button);

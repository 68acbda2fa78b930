/// <summary>
/// AssetBundleControl がダウンロードの段階ごとに呼ぶ.
/// </summary>
public delegate void AssetBundleCallback(AssetBundleCallbackStatus stat, ref AssetBundleContainer container);

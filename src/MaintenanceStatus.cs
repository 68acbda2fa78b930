/// <summary>
/// Common.maintenanceMode の段階: Normal → (応答で見つけた) Detect → (Connect.Update がエラーシーンへ) Display → (読み終わり) Normal.
/// MainWebView は同じ段階を NO_MAINTENANCE / MAINTENANCE と呼ぶ.
/// </summary>
public enum MaintenanceStatus
{
	Normal,
	Detect,
	Display,
	NO_MAINTENANCE = Normal,
	MAINTENANCE = Detect,
}

/*
 * Polls the device for battery and network state and shows them in a status bar. Update adds frame
 * time to two timers, and when a timer passes its interval the matching refresh runs and that
 * timer restarts at zero.
 */
using UnityEngine;

public class MobileInfoController : MonoBehaviour
{
	private const float BATTERY_UPDATA_INTERVAL = 30.0f;
	private const float ANTENNA_UPDATE_INTERVAL = 5.0f;
	private const float BATTERY_LOW = 0.2f;
	[SerializeField] private GameObject BatteryChargeIconObject;
	[SerializeField] private UISprite BatteryLevelSprite;
	[SerializeField] private GameObject AntennaObject;
	float BatteryTimer;
	float AntennaTimer;

	// Use this for initialization
	private void Start()
	{
		// Each timer starts at its interval, so the first Update with a nonzero deltaTime passes
		// the check and both indicators refresh on the first frame instead of after 30 s and 5 s.
		BatteryTimer = BATTERY_UPDATA_INTERVAL;
		AntennaTimer = ANTENNA_UPDATE_INTERVAL;
		// Both platform status queries are started here, before Update first calls the Platform
		// getters.
		Platform.GetReachabilityStatusStart( null );
		Platform.GetBatteryStatusStart();
	}
	
	// Update is called once per frame
	private void Update()
	{
		BatteryTimer += Time.deltaTime;
		AntennaTimer += Time.deltaTime;
		if( BatteryTimer > BATTERY_UPDATA_INTERVAL )
		{
			BatteryTimer = 0f;
			UpdateBattery();
		}
		if( AntennaTimer > ANTENNA_UPDATE_INTERVAL )
		{
			AntennaTimer = 0f;
			UpdateAntenna();
		}
	}
	
	private void UpdateBattery()
	{
		bool isCharge = Platform.GetBatteryPlug() != BatteryPlugType.NONE;
		float effLevel = Platform.GetBattaryLevel();
		// The level is clamped to 0..1 because it becomes the sprite's x scale. For example, 0.15
		// while unplugged gives battery_icon_02 drawn at 15% width.
		if ( effLevel > 1f )	effLevel = 1f;
		if ( effLevel < 0f )	effLevel = 0f;		
		if( isCharge )
		{
			BatteryChargeIconObject.SetActive( true );
			BatteryLevelSprite.spriteName = "battery_icon_03";
		}
		else
		{
			BatteryChargeIconObject.SetActive( false );
			BatteryLevelSprite.spriteName = effLevel > BATTERY_LOW ? "battery_icon_01" : "battery_icon_02";
		}
		// The width scaling applies whether or not the device is charging.
		BatteryLevelSprite.transform.localScale = new Vector3( effLevel, 1f, 1f );
	}
	
	private void UpdateAntenna()
	{
		ReachabilityStatus current = Platform.GetCurrentReachabilityStatus();
		// Only WIFI shows the antenna. Any other ReachabilityStatus value hides it.
		bool isOff = current != ReachabilityStatus.WIFI;
		AntennaObject.SetActive( !isOff );
	}
}

// Stand-in for the Adjust SDK (com.adjust.sdk, an analytics service): trackEvent logs the event.
using UnityEngine;

namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		public readonly string eventToken;
		public double? revenue;
		public string currency;

		public AdjustEvent(string eventToken)
		{
			this.eventToken = eventToken;
		}

		public void setRevenue(double amount, string currency)
		{
			revenue = amount;
			this.currency = currency;
		}
	}

	public static class Adjust
	{
		/// <summary>
		/// Sends nothing; the Adjust SDK reports events to Adjust's servers.
		/// </summary>
		public static void trackEvent(AdjustEvent adjustEvent)
		{
			Debug.Log("Adjust event " + adjustEvent.eventToken
				+ (adjustEvent.revenue.HasValue ? " revenue " + adjustEvent.revenue + " " + adjustEvent.currency : ""));
		}
	}
}

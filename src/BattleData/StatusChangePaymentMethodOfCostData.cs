/*
 * Carries a change in how one card's cost is paid: the card id, the new PAYMENT_METHOD_OF_COST,
 * and the user and card that caused the change. The change flag stays false until
 * SetChangePaymentMethodOfCost sets it. GetChangePaymentMethodOfCostData exposes the inner object
 * itself, and the other getters read its fields. The cause values and status string go to the
 * CommondData base.
 */
namespace BattleData
{
	//コストの支払い方法の変化（メモリー／HP）
	public class StatusChangePaymentMethodOfCostData : CommondData
	{
		public class ChangePaymentMethodOfCost
		{
			public long cdid;
			public ConnectControl.PAYMENT_METHOD_OF_COST paymentMethodOfCost;
			/// <summary>
			/// The user id and card id behind the new payment method, kept apart from the cause
			/// values given to the base.
			/// </summary>
			public long byUserId;
			public long byCdid;
			public bool change;

			public ChangePaymentMethodOfCost(long cdid_, ConnectControl.PAYMENT_METHOD_OF_COST paymentMethodOfCost_, long byUserId_, long byCdid_)
			{
				cdid = cdid_;
				paymentMethodOfCost = paymentMethodOfCost_;
				byUserId = byUserId_;
				byCdid = byCdid_;
			}

			public void SetChangePaymentMethodOfCost(bool f_) { change = f_; }
		}

		ChangePaymentMethodOfCost data;

		public StatusChangePaymentMethodOfCostData(ConnectControl.COMMOND commond_, long mid_, ChangePaymentMethodOfCost data_, long causeMid_, long causeCdid_, string statusStr_)
			: base(commond_, mid_, causeCdid_, causeMid_, statusStr_)
		{
			data = data_;
		}

		public ChangePaymentMethodOfCost GetChangePaymentMethodOfCostData() { return data; }
		public long GetCdid() { return data.cdid; }
		public bool GetChangePaymentMethodOfCost() { return data.change; }
		public ConnectControl.PAYMENT_METHOD_OF_COST GetPaymentMethodOfCost() { return data.paymentMethodOfCost; }
		public long GetPaymentMethodOfCostByUserId() { return data.byUserId; }
		public long GetPaymentMethodOfCostByCdid() { return data.byCdid; }
		public override long[] GetTCDID() { return new long[] { data.cdid }; }
	}
}

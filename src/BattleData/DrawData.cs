/*
 * Carries the cards moved by a draw, a mulligan, a return to hand or a card selection: the cards
 * that entered the hand and the cards discarded or returned.
 */
namespace BattleData
{
	//ドロー・マリガン・手札の戻し・カード選択
	public class DrawData : CommondData
	{
		public class Draw
		{
			public long[] hand;
			public long[] dust;

			public Draw(long[] hand_, long[] dust_)
			{
				// Null arrays become empty, so the getters and GetResCdid can take lengths without
				// null checks.
				hand = hand_ ?? new long[0];
				dust = dust_ ?? new long[0];
			}
		}

		Draw draw;

		public DrawData(ConnectControl.COMMOND commond_, long mid_, Draw draw_) : base(commond_, mid_)
		{
			draw = draw_;
		}

		//手札に入ったカード
		public long[] GetHandCdid() { return draw.hand; }
		//手札に入ったカードと捨てたカード（この順）
		public long[] GetResCdid()
		{
			// Builds a new array with the hand first, then the dust: hand {5,6} and dust {9} give
			// {5,6,9}.
			long[] ret_ = new long[draw.hand.Length + draw.dust.Length];
			draw.hand.CopyTo(ret_, 0);
			draw.dust.CopyTo(ret_, draw.hand.Length);
			return ret_;
		}
		//捨てた・戻したカード
		public long[] GetDustCdid() { return draw.dust; }
		public override long[] GetTCDID() { return GetResCdid(); }
	}
}

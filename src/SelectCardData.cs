/*
 * Holds one command's hand and dust card ID arrays. The constructor stores the command, the ID and
 * the pair, then sets tCdid to the two arrays joined, hand first.
 */
using UnityEngine;

public class SelectCardData: BattleData.CommondData {
	public struct Draw {
		public long[]	hnd_cdid;
		public long[]	dst_cdid;

		public Draw( long[] hnd_cdid_, long[] dst_cdid_ ) {
			hnd_cdid		= hnd_cdid_;
			dst_cdid		= dst_cdid_;
		}
	}
	private Draw	data;
	public SelectCardData( ConnectControl.COMMOND cmd_, long mid_, Draw data_ ) {
		cmd			= cmd_;
		uID			= mid_;
		data		= data_;
		// This must follow the data assignment, because GetResCdid reads data.
		tCdid		= GetResCdid();
	}
	public long[] GetHandCdid() {
		return data.hnd_cdid;
	}
	public long[] GetDustCdid() {
		return data.dst_cdid;
	}
	/// <summary>
	/// Hand {5, 7} and dust {9} give {5, 7, 9}. A null array throws at its Length.
	/// </summary>
	public long[] GetResCdid() {
		int		handLen_	= data.hnd_cdid.Length;
		int		dustLen_	= data.dst_cdid.Length;
		int		arrLen_		= handLen_+dustLen_;
		long[]	ret_		= new long[arrLen_];
		for (int i = 0; i < handLen_; ++i) {
			int idx_ = (int)i;
			ret_[idx_] = data.hnd_cdid[i];
		}
		for ( int i = 0; i < dustLen_; ++i ) {
			int idx_ = (int)i+handLen_;
			ret_[idx_] = data.dst_cdid[i];
		}
		return ret_;
	}
}

/*
 * Keeps a hand card's two skill targets and which of them a choice picked. GetSkillTarget reads
 * the target for LEFT or RIGHT, and the Start/Max pair gives the index range of targets to check.
 * GetSendChoiceID turns the current choice into the number sent to the server. The copy
 * constructor clones the target array, so a copy's targets are not shared with the source.
 */
namespace BattleData
{
	//手札のカードのスキル対象（2つ）と、チョイスで選んだ方
	public class SKILLCHECKDATA
	{
		//LEFT/RIGHT は対象の添字、FIRST はまだ選んでいないチョイス、MAX はチョイスでないカード
		public enum CHOICE
		{
			LEFT,
			RIGHT,
			FIRST,
			NONE,
			MAX
		}

		int[] target = new int[2];
		long cdid;
		CHOICE choice = CHOICE.MAX;

		public SKILLCHECKDATA()
		{
		}

		public SKILLCHECKDATA(int target_, int target2_, long cdid_)
		{
			target = new int[] { target_, target2_ };
			cdid = cdid_;
		}

		public SKILLCHECKDATA(SKILLCHECKDATA data_)
		{
			target = (int[])data_.target.Clone();
			cdid = data_.cdid;
			choice = data_.choice;
		}

		public long GetCDID() { return cdid; }
		public void SetChoiceID(CHOICE choice_) { choice = choice_; }

		public TCGCommon.CARDTARGET GetSkillTarget(CHOICE choice_)
		{
			int i = (int)choice_;
			// FIRST, NONE and MAX fall outside the two indexes, so they give target 0 cast to
			// CARDTARGET.
			return (TCGCommon.CARDTARGET)((i >= 0 && i < target.Length) ? target[i] : 0);
		}

		//調べる対象の範囲 [Start, Max)：選んだ方だけ、選んでいなければ両方（NONE は今の選択）
		public int GetSkillCheckStartNum(CHOICE choice_)
		{
			CHOICE c = choice_ == CHOICE.NONE ? choice : choice_;
			return c == CHOICE.RIGHT ? 1 : 0;
		}

		public int GetSkillCheckMaxNum(CHOICE choice_)
		{
			CHOICE c = choice_ == CHOICE.NONE ? choice : choice_;
			// Example: RIGHT gives [1, 2), LEFT gives [0, 1), and FIRST or MAX give [0, 2).
			return c == CHOICE.LEFT ? 1 : target.Length;
		}

		//サーバーに送るチョイス（cho）：選んでいなければ0、左1、右2
		public int GetSendChoiceID()
		{
			switch (choice)
			{
				case CHOICE.LEFT: return 1;
				case CHOICE.RIGHT: return 2;
			}
			return 0;
		}
	}
}

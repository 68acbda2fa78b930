/*
 * Describes one voice to play: its TIMING, the card id, which DownLoadManager.VOICE clip to use,
 * and a play flag with a count and its maximum. Only the timing and card id come from the
 * constructor. The voice starts at VOICE.MAX, the flag starts false and the counts start at 0, and
 * all of them are set afterwards through their setters.
 */
namespace BattleData
{
	//再生するボイス（どのカードの、どの場面の、どのボイスか）
	public class VOICECHECKDATA
	{
		public enum TIMING
		{
			SUMMON,
			SUMMON_END,
			ATTACK,
			ATTACK_END,
			DAMAGE_END,
			DEATH,
			DEATH_END,
			SKILL,
			SKILL_END,
			TRIGGER,
			TRIGGER_END,
			KEY_ADD_END,
			ROB_END,
			ABILITY,
			MAX
		}

		TIMING timing;
		long cdid;
		DownLoadManager.VOICE voice = DownLoadManager.VOICE.MAX;
		bool check;
		int count;
		int countMax;

		public VOICECHECKDATA(TIMING timing_, long cdid_ = 0)
		{
			timing = timing_;
			cdid = cdid_;
		}

		public TIMING GetTiming() { return timing; }
		public long GetCdid() { return cdid; }
		public void SetCdid(long cdid_) { cdid = cdid_; }
		public DownLoadManager.VOICE GetVoice() { return voice; }
		public void SetVoice(DownLoadManager.VOICE voice_) { voice = voice_; }
		//再生するか
		public bool GetCheck() { return check; }
		public void SetCheck(bool check_) { check = check_; }
		public int GetCount() { return count; }
		public void SetCount(int count_) { count = count_; }
		public int GetCountMax() { return countMax; }
		public void SetCountMax(int countMax_) { countMax = countMax_; }
	}
}

/*
 * Wraps a VOICECHECKDATA in a battle command, and GetVoiceCheckData returns that same object.
 */
namespace BattleData
{
	//ボイス再生コマンド
	public class VoiceData : CommondData
	{
		VOICECHECKDATA voiceCheckData;

		public VoiceData(ConnectControl.COMMOND commond_, long mid_, VOICECHECKDATA voiceCheckData_) : base(commond_, mid_)
		{
			voiceCheckData = voiceCheckData_;
		}

		public VOICECHECKDATA GetVoiceCheckData() { return voiceCheckData; }
	}
}

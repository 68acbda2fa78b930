/*
 * Holds one card's voice clips, indexed by DownLoadManager.VOICE. Reads and writes outside the
 * array are ignored: GetAudioClip returns null and SetAudio does nothing, so an instance built
 * without clips has none.
 */
using UnityEngine;

namespace BattleData
{
	//カード1種類のボイス（DownLoadManager.VOICE ごと）
	public class VOICEDATA
	{
		AudioClip[] audios = new AudioClip[0];

		public VOICEDATA()
		{
		}

		public VOICEDATA(AudioClip[] audios_)
		{
			audios = audios_ ?? new AudioClip[0];
		}

		public AudioClip GetAudioClip(DownLoadManager.VOICE type_)
		{
			int i = (int)type_;
			return (i >= 0 && i < audios.Length) ? audios[i] : null;
		}

		public void SetAudio(DownLoadManager.VOICE type_, AudioClip audio_)
		{
			int i = (int)type_;
			if (i >= 0 && i < audios.Length) audios[i] = audio_;
		}
	}
}

/*
 * Holds navigator voice clips by number, with bounds-checked reads and writes that return null or
 * do nothing when the number is out of range. GetAssetName builds a clip's name from the country
 * number and the one-based clip number.
 */
using UnityEngine;

namespace BattleData
{
	//国ごとのナビボイス
	public class VOICENAVIDATA
	{
		AudioClip[] audios = new AudioClip[0];

		public VOICENAVIDATA()
		{
		}

		public VOICENAVIDATA(AudioClip[] audios_)
		{
			audios = audios_ ?? new AudioClip[0];
		}

		//国 country_ の num_ 番目のナビボイスのアセット名（例 v_n02_01）
		public string GetAssetName(TCGCommon.COUNTRY country_, int num_)
		{
			// Both numbers are padded to two digits; for example, country value 3 with num_ 0
			// gives v_n03_01.
			return string.Format("v_n{0:00}_{1:00}", (int)country_, num_ + 1);
		}

		public AudioClip GetAudioClip(int num_)
		{
			return (num_ >= 0 && num_ < audios.Length) ? audios[num_] : null;
		}

		public void SetAudio(int num_, AudioClip audio_)
		{
			if (num_ >= 0 && num_ < audios.Length) audios[num_] = audio_;
		}
	}
}

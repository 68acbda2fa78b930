/*
 * Holds one texture per TEX slot for a card. The array constructor keeps the given array only if
 * it has at least four slots; otherwise the four empty default slots remain.
 */
using UnityEngine;

namespace BattleData
{
	//カード1種類の絵
	public class TEXDATA
	{
		public enum TEX
		{
			BATTLE,
			HAND,
			HAND_BACK,
			ICON,
			MAX
		}

		Texture[] texs = new Texture[(int)TEX.MAX];

		public TEXDATA()
		{
		}

		public TEXDATA(Texture[] texs_)
		{
			if (texs_ != null && texs_.Length >= (int)TEX.MAX) texs = texs_;
		}

		public Texture GetTexture(TEX type_) { return texs[(int)type_]; }
		public void SetTexture(TEX type_, Texture tex_) { texs[(int)type_] = tex_; }
	}
}

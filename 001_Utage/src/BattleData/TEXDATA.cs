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
			for (int i = 0; i < texs.Length && texs_ != null && i < texs_.Length; i++) texs[i] = texs_[i];
		}

		public Texture GetTexture(TEX type_) { return texs[(int)type_]; }
		public void SetTexture(TEX type_, Texture tex_) { texs[(int)type_] = tex_; }
	}
}

/*
 * Describes one post effect request, such as a screen shake: its type, how long it lasts and its
 * strength. Only the type can be changed after construction.
 */
namespace BattleData
{
	//画面の揺れなどのポストエフェクト（種類・時間・強さ）
	public class IMAGEEFFECTDATA
	{
		ImageEffect.POSTEFFECT effectType;
		float limitTime;
		float limitLength;

		public IMAGEEFFECTDATA(ImageEffect.POSTEFFECT effectType_, float limitTime_, float limitLength_)
		{
			effectType = effectType_;
			limitTime = limitTime_;
			limitLength = limitLength_;
		}

		public ImageEffect.POSTEFFECT GetEffectType() { return effectType; }
		public void SetEffectType(ImageEffect.POSTEFFECT effectType_) { effectType = effectType_; }
		public float GetLimitTime() { return limitTime; }
		public float GetLimitLength() { return limitLength; }
	}
}

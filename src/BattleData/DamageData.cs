/*
 * Carries one damage event for a unit or player: the target card, the amount, the effect id and
 * the position within a multi-hit attack. The effect id and the target card are passed to the base
 * class hooks.
 */
namespace BattleData
{
	//ユニット・プレイヤーへのダメージ
	public class DamageData : CommondData
	{
		public class Damage
		{
			public long cdid;
			public int damage;
			public long efid;
			public int multi;
			public int count;
			public int countMax;

			public Damage(long cdid_, int hp_, int damage_, long efid_, int multi_, int count_, int countMax_)
			{
				cdid = cdid_;
				damage = damage_;
				efid = efid_;
				multi = multi_;
				count = count_;
				countMax = countMax_;
			}
		}

		Damage damage;

		public DamageData(ConnectControl.COMMOND commond_, long mid_, Damage damage_) : base(commond_, mid_)
		{
			damage = damage_;
		}

		public long GetCdid() { return damage.cdid; }
		public int GetDamage() { return damage.damage; }
		public long GetEfid() { return damage.efid; }
		//連続攻撃の数と何発目か
		public int GetMulti() { return damage.multi; }
		public int GetCount() { return damage.count; }
		public int GetCountMax() { return damage.countMax; }
		/// <summary>
		/// Returns the same efid as GetEfid through the base hook, so GetIsEffectID is true when it
		/// is nonzero.
		/// </summary>
		public override long GetEFID() { return damage.efid; }
		/// <summary>
		/// Builds a new one-element array on each call, holding the damaged card.
		/// </summary>
		public override long[] GetTCDID() { return new long[] { damage.cdid }; }
	}
}

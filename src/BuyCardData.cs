/*
 * Plain data for one bought card: id, rarity, count, new-card value, texture and effect
 * background.
 */
using UnityEngine;

public class BuyCardData {

		public int Count;
		public int NewCard;

		public int Id { get; set; }
		public int rareType { get; set; }
		public Texture mainTex;

		public GameObject EffectBg;
}

/*
 * Data asset for an equippable item: its equip type, sprite, description and a stat value.
 */
using UnityEngine;

namespace Spine.Unity.Examples {
	public class EquipAssetExample : ScriptableObject {
		public EquipSystemExample.EquipType equipType;
		public Sprite sprite;
		public string description;
		public int yourStats;
	}
}

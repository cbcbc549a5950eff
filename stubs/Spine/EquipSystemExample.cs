// Stand-in for spine-unity's EquipSystemExample, not the real SDK: keeps one equipped asset per
// type and logs each change (no skin or attachment work).
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity.Examples
{
    public class EquipSystemExample : MonoBehaviour
    {
        public enum EquipType
        {
            Gun,
            Goggles
        }

        readonly Dictionary<EquipType, EquipAssetExample> equipped = new Dictionary<EquipType, EquipAssetExample>();

        public void Equip(EquipAssetExample asset)
        {
            equipped[asset.equipType] = asset;
            Debug.Log("[equip] " + asset.equipType + ": " + asset.name);
        }
    }
}

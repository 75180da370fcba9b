/*
 * An asset, created from the asset menu and filled in the inspector, that maps box rewards to the
 * sprites shown for them. Resolve chooses by reward kind: item and item-mix rewards look up the
 * item table, hellmet rewards pick the normal or super sprite, and vehicle rewards look up the
 * vehicle table.
 */
using System;
using Hellmets.Core.ECS.Types;
using UnityEngine;
namespace Hellmets.UI.Screens
{
    [CreateAssetMenu(menuName = "Hellmets/Reward Icon Set", fileName = "RewardIconSet")]
    public class RewardIconSet : ScriptableObject
    {
        /// <summary>
        /// One inspector row pairing an item type with its sprite.
        /// </summary>
        [Serializable]
        public struct ItemIcon
        {
            public ItemType item;
            public Sprite icon;
        }
        [Serializable]
        public struct VehicleIcon
        {
            public VehicleType vehicle;
            public Sprite icon;
        }
        [Header("Hellmets")]
        [Tooltip("Belohnung 'ein weiterer Hellmet fuer die Basis'.")]
        [SerializeField] private Sprite hellmetIcon;
        [Tooltip("Dasselbe, aber fuer den staerkeren Super-Hellmet.")]
        [SerializeField] private Sprite superHellmetIcon;
        [Header("Bedienung")]
        [Tooltip("Mitte des Bauauftrags-Rads: loslassen, ohne sich fuer etwas zu entscheiden.")]
        [SerializeField] private Sprite cancelIcon;
        [Header("Gegenstaende")]
        [Tooltip("Deckt Item- und ItemMix-Belohnungen ab sowie den Ersatz, den es gibt, wenn eine Basis ihre Hellmets schon voll hat.")]
        [SerializeField] private ItemIcon[] itemIcons = Array.Empty<ItemIcon>();

        [Header("Fahrzeuge")]
        [SerializeField] private VehicleIcon[] vehicleIcons = Array.Empty<VehicleIcon>();
        public Sprite CancelIcon => cancelIcon;
        /// <summary>
        /// Returns null for any other reward kind and when no sprite is configured.
        /// </summary>
        public Sprite Resolve(BoxReward reward)
        {
            switch (reward.Kind)
            {
                case BoxRewardKind.Item:
                case BoxRewardKind.ItemMix:
                    return FindItemIcon(reward.Item);
                case BoxRewardKind.Hellmet:
                    return reward.IsSuperHellmet ? superHellmetIcon : hellmetIcon;
                case BoxRewardKind.Vehicle:
                    return FindVehicleIcon(reward.Vehicle);
            }
            return null;
        }
        /// <summary>
        /// Linear search: with duplicate entries the first one wins, and an unlisted item yields
        /// null.
        /// </summary>
        private Sprite FindItemIcon(ItemType item)
        {
            for (int i = 0; i < itemIcons.Length; i++)
                if (itemIcons[i].item == item) return itemIcons[i].icon;
            return null;
        }
        /// <summary>
        /// Same lookup rules as FindItemIcon, over the vehicle table.
        /// </summary>
        private Sprite FindVehicleIcon(VehicleType vehicle)
        {
            for (int i = 0; i < vehicleIcons.Length; i++)
                if (vehicleIcons[i].vehicle == vehicle) return vehicleIcons[i].icon;
            return null;
        }
    }
}

/*
 * Fills a RewardIconSet's non-public fields by reflection and checks that Resolve maps each box
 * reward to its sprite. Item and ItemMix rewards both look up the item table, where the first
 * matching entry wins. Hellmet rewards pick the plain or super icon, and vehicles use their own
 * table. An item with no entry, or an unknown kind, resolves to null.
 */
using System.Linq;
using System.Reflection;
using Hellmets.Core.ECS.Types;
using Hellmets.UI.Screens;
using UnityEngine;
using Xunit;

namespace Hellmets.Tests
{
    public class RewardIconSetTests
    {
        [Fact]
        public void ResolvePicksTheIconOfEachKind()
        {
            Sprite hellmet = new Sprite(), super = new Sprite(), item = new Sprite(), vehicle = new Sprite();
            RewardIconSet set = ScriptableObject.CreateInstance<RewardIconSet>();
            // Set as Unity's loader sets serialized fields.
            Set(set, "hellmetIcon", hellmet);
            Set(set, "superHellmetIcon", super);
            // Two entries for the same item: the expected results show the first one wins.
            Set(set, "itemIcons", new[]
            {
                new RewardIconSet.ItemIcon { item = (ItemType)1, icon = item },
                new RewardIconSet.ItemIcon { item = (ItemType)1, icon = new Sprite() }
            });
            Set(set, "vehicleIcons", new[] { new RewardIconSet.VehicleIcon { vehicle = (VehicleType)2, icon = vehicle } });

            // Expected icons, in the order of the rewards below: ItemMix shares the item icon, and
            // item 3 and kind 9 have none.
            Assert.Equal(new[] { item, item, null, hellmet, super, vehicle, null }, new[]
            {
                new BoxReward { Kind = BoxRewardKind.Item, Item = (ItemType)1 },
                new BoxReward { Kind = BoxRewardKind.ItemMix, Item = (ItemType)1 },
                new BoxReward { Kind = BoxRewardKind.Item, Item = (ItemType)3 },
                new BoxReward { Kind = BoxRewardKind.Hellmet },
                new BoxReward { Kind = BoxRewardKind.Hellmet, IsSuperHellmet = true },
                new BoxReward { Kind = BoxRewardKind.Vehicle, Vehicle = (VehicleType)2 },
                new BoxReward { Kind = (BoxRewardKind)9 }
            }.Select(set.Resolve));
        }

        /// <summary>
        /// Non-public instance lookup, as the fields are private and serialized.
        /// </summary>
        private static void Set(RewardIconSet set, string field, object value) =>
            typeof(RewardIconSet).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(set, value);
    }
}

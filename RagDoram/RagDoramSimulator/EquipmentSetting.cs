using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GlobalRagInfo;

namespace RagDoramSimulator
{
    /// <summary>
    /// 옵션 합계를 낼 장비의 범위
    /// </summary>
    public enum EquipType
    {
        ALL,
    }

    /// <summary>
    /// 무기 레벨별 제련 1당 공격력
    /// </summary>
    public enum REINFORCE_WEIGHT_WEAPON
    {
        [StringValue("2")] LEVEL1,
        [StringValue("3")] LEVEL2,
        [StringValue("5")] LEVEL3,
        [StringValue("7")] LEVEL4,
    }

    /// <summary>
    /// 무기 레벨별 안전 제련을 넘은 제련 1당 추가 공격력 (과제련)
    /// </summary>
    public enum REINFORCE_SAFE_WEIGHT_WEAPON
    {
        [StringValue("3")] LEVEL1,
        [StringValue("5")] LEVEL2,
        [StringValue("8")] LEVEL3,
        [StringValue("14")] LEVEL4,
    }

    /// <summary>
    /// 무기 레벨별 안전 제련 한계
    /// </summary>
    public enum REINFORCE_SAFE_WEAPON
    {
        [StringValue("7")] LEVEL1,
        [StringValue("6")] LEVEL2,
        [StringValue("5")] LEVEL3,
        [StringValue("4")] LEVEL4,
    }

    /// <summary>
    /// 시뮬레이터의 장착 장비, 칸마다 하나
    /// 여러 칸을 차지하는 장비(머리 여러 칸, 양손 무기)는 나머지 칸에 복사본(fake)을 두고, 합계에는 한 번만 센다
    /// </summary>
    public class EquipmentSetting
    {
        private readonly Dictionary<EquipLocation, EquipmentOptionInfo> items = new Dictionary<EquipLocation, EquipmentOptionInfo>();

        // 원거리 공격 무기 분류
        private static readonly CATEGORY_WEAPON[] longDistanceWeapons =
        {
            CATEGORY_WEAPON.BOW, CATEGORY_WEAPON.INSTRUMENT, CATEGORY_WEAPON.WHIP,
            CATEGORY_WEAPON.REVOLVER, CATEGORY_WEAPON.RIFLE, CATEGORY_WEAPON.SHOTGUN, CATEGORY_WEAPON.GATLING,
        };

        /// <summary>
        /// 칸에 장비를 넣는다 (복사해서 둔다), null 이면 비운다
        /// 다른 장비로 바뀌면 이전 장비가 함께 채웠던 칸도 비운다
        /// </summary>
        public void SetInfo(EquipmentOptionInfo info, EquipLocation location)
        {
            EquipmentOptionInfo old = GetInfo(location);
            if (old != null && !old.IsFakeItem() && (info == null || info.equip_info.equip_id != old.equip_info.equip_id))
            {
                foreach (EquipLocation linked in items.Keys.ToList())
                {
                    if (linked != location && items[linked].IsFakeItem() && items[linked].equip_info.equip_id == old.equip_info.equip_id)
                        items.Remove(linked);
                }
            }

            if (info == null)
                items.Remove(location);
            else
                items[location] = new EquipmentOptionInfo(info);
        }

        public EquipmentOptionInfo GetInfo(EquipLocation location)
        {
            EquipmentOptionInfo info;
            return items.TryGetValue(location, out info) ? info : null;
        }

        public bool IsSelected(EquipLocation location)
        {
            return items.ContainsKey(location);
        }

        public void SetFakeItem(EquipLocation location, bool fake)
        {
            EquipmentOptionInfo info = GetInfo(location);
            if (info != null)
                info.SetFakeItem(fake);
        }

        /// <summary>
        /// 양손 무기: 한 손의 무기가 다른 손에 복사되어 있다
        /// </summary>
        public bool IsEquipTwoHandWeapon()
        {
            EquipmentOptionInfo right = GetInfo(EquipLocation.RHAND);
            EquipmentOptionInfo left = GetInfo(EquipLocation.LHAND);
            return right != null && left != null && (right.IsFakeItem() || left.IsFakeItem());
        }

        public bool IsEquipLongDistanceAttackWeapon()
        {
            EquipmentOptionInfo right = GetInfo(EquipLocation.RHAND);
            if (right == null || right.item_info == null)
                return false;
            return longDistanceWeapons.Any(x => StringEnum.GetStringValue(x).Equals(right.item_info.ItemCategory));
        }

        /// <summary>
        /// 장착한 장비의 옵션 합계, 같은 코드와 종류는 하나로 더한다 (복사본 칸은 빼고)
        /// </summary>
        public ObservableCollection<ItemOption> GetTotalOption(EquipType type = EquipType.ALL)
        {
            ObservableCollection<ItemOption> total = new ObservableCollection<ItemOption>();
            foreach (EquipmentOptionInfo item in items.Values.Where(x => !x.IsFakeItem()))
            {
                foreach (ItemOption option in item.GetTotalOption())
                {
                    ItemOption same = total.FirstOrDefault(x => x.option_code == option.option_code && x.option_type == option.option_type);
                    if (same != null)
                        same.option_value += option.option_value;
                    else
                        total.Add(new ItemOption() { option_code = option.option_code, option_name = option.option_name, option_detail = option.option_detail, option_type = option.option_type, option_value = option.option_value });
                }
            }
            return total;
        }

        /// <summary>
        /// 방어구 제련도에 따른 DEF (리뉴얼: 제련 1당 DEF +1)
        /// </summary>
        public static int CalcDefIncrement(int refine)
        {
            return refine;
        }
    }
}

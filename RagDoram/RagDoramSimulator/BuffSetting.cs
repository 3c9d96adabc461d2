/*
 * Holds the simulator's chosen buffs in two lists split by buff_type, and sums the options of the
 * activated ones into one list for display.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace RagDoramSimulator
{
    /// <summary>
    /// 시뮬레이터의 현재 버프 목록 (buff_type 1 아이템, 2 스킬)
    /// </summary>
    public class BuffSetting
    {
        public ObservableCollection<BuffOptionInfo> buff_item_list { get; } = new ObservableCollection<BuffOptionInfo>();
        public ObservableCollection<BuffOptionInfo> buff_skill_list { get; } = new ObservableCollection<BuffOptionInfo>();

        public void AddBuff(BuffOptionInfo buff)
        {
            // A buff_type other than 1 or 2 is dropped without notice.
            if (buff.buff_type == 1)
                buff_item_list.Add(buff);
            else if (buff.buff_type == 2)
                buff_skill_list.Add(buff);
        }

        public void Clear()
        {
            buff_item_list.Clear();
            buff_skill_list.Clear();
        }

        /// <summary>
        /// 켜진 버프의 옵션 합계, 같은 옵션 코드와 값 종류는 한 줄로 더한다
        /// </summary>
        public ObservableCollection<BuffOption> GetTotalOption()
        {
            var total = new ObservableCollection<BuffOption>();
            // Item buffs come before skill buffs, so each summed line keeps the position and name
            // of its first contributor.
            foreach (BuffOption option in buff_item_list.Concat(buff_skill_list).Where(x => x.bIsActivate).SelectMany(x => x.buff_option))
            {
                BuffOption sum = total.FirstOrDefault(x => x.option_code == option.option_code && x.option_type == option.option_type);
                if (sum == null)
                    total.Add(new BuffOption(option));
                else
                    sum.option_value += option.option_value;
            }
            return total;
        }
    }
}

/*
 * Data rows for the simulator and its database tables, covering options, equipment, buffs, skills,
 * formula variables, stats and attack speed penalties. The copy constructors let EquipmentSetting
 * and BuffSetting hold their own instances. They copy each field and build new option collections,
 * but the ItemOption and BuffOption objects inside, along with EquipmentInfo and DBItemInfo, stay
 * shared with the source. ToString on the option rows supplies the text seen in the simulator's
 * total lists.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using RagDoram;

namespace RagDoramSimulator
{
    /// <summary>
    /// option_info 테이블의 한 행 (옵션 정의)
    /// </summary>
    public class OptionInfo
    {
        public int option_code { get; set; }
        public string option_name { get; set; }
        public string option_detail { get; set; }
    }

    /// <summary>
    /// equipment_option_list 테이블의 한 행 (장비에 붙은 옵션)
    /// </summary>
    public class ItemOption
    {
        public string equip_id { get; set; }
        public int option_code { get; set; }
        public string option_name { get; set; }
        public string option_detail { get; set; }
        public int option_type { get; set; }
        public int option_value { get; set; }

        // 시뮬레이터의 옵션 합계 목록에 보이는 글
        public override string ToString()
        {
            // Example: option_name "STR", value 5 and option_type 1 give "STR 5"; with option_type
            // 2 it gives "STR 5%". Any type other than 2 shows no sign.
            return option_name + " " + option_value + (option_type == (int)VALUE_TYPE.PERCENT ? "%" : "");
        }
    }

    /// <summary>
    /// equipment_list 테이블의 한 행 (등록된 장비)
    /// </summary>
    public class EquipmentInfo
    {
        public string equip_id { get; set; }
        public uint item_id { get; set; }
    }

    /// <summary>
    /// 등록된 장비 하나: 장비 행, 옵션 목록, 아이템 정보, 그림
    /// </summary>
    public class EquipmentOptionInfo
    {
        /// <summary>
        /// Starts as an empty EquipmentInfo, so equip_info.equip_id is readable (as null) before
        /// SetEquipInfo; EquipmentSetting.SetInfo compares these ids.
        /// </summary>
        public EquipmentInfo equip_info { get; private set; } = new EquipmentInfo();
        /// <summary>
        /// A public field rather than a property; GetTotalOption hands out this same collection, so
        /// changes made through either are seen by both.
        /// </summary>
        public ObservableCollection<ItemOption> equip_option_info_list = new ObservableCollection<ItemOption>();
        public DBItemInfo item_info { get; private set; }
        public string reinforce_weight { get; set; }
        // 그림 (ImageSource), 복사 생성자가 WPF 형식을 부르지 않도록 object 로 둔다
        private object equipImage;
        // 여러 칸을 차지하는 장비가 함께 채운 칸이면 true
        private bool isFakeItem;

        public EquipmentOptionInfo()
        {
        }

        /// <summary>
        /// Shallow copy: equip_info and item_info point at the source's objects, and the new
        /// collection holds the same ItemOption instances. Editing an option's value through a copy
        /// therefore changes the source too; the fake flag is copied as well.
        /// </summary>
        public EquipmentOptionInfo(EquipmentOptionInfo other)
        {
            equip_info = other.equip_info;
            equip_option_info_list = new ObservableCollection<ItemOption>(other.equip_option_info_list);
            item_info = other.item_info;
            reinforce_weight = other.reinforce_weight;
            equipImage = other.equipImage;
            isFakeItem = other.isFakeItem;
        }

        public void SetEquipInfo(EquipmentInfo info)
        {
            equip_info = info;
        }

        public void AddEquipOptionList(ItemOption option)
        {
            equip_option_info_list.Add(option);
        }

        public ObservableCollection<ItemOption> GetTotalOption()
        {
            // Returns the live list, not a sum or a copy; EquipmentSetting.GetTotalOption merges
            // these into fresh ItemOption objects, so its totals never alter them.
            return equip_option_info_list;
        }

        public void SetDbItemInfo(DBItemInfo info)
        {
            item_info = info;
        }

        public void SetEquipImage(ImageSource image)
        {
            equipImage = image;
        }

        public ImageSource GetEquipImage()
        {
            // Gives null when no image was set or the stored object is not an ImageSource.
            return equipImage as ImageSource;
        }

        public void SetFakeItem(bool fake)
        {
            isFakeItem = fake;
        }

        /// <summary>
        /// EquipmentSetting skips items flagged here when totalling, and treats one flagged hand as
        /// a two-handed weapon.
        /// </summary>
        public bool IsFakeItem()
        {
            return isFakeItem;
        }
    }

    /// <summary>
    /// buff_list 테이블의 한 행 (buff_type 1 아이템, 2 스킬)
    /// </summary>
    public class Buff
    {
        public int buff_id { get; set; }
        public int buff_type { get; set; }
        public int buff_level { get; set; }
    }

    /// <summary>
    /// buff_option_list 테이블의 한 행 (버프에 붙은 옵션)
    /// </summary>
    public class BuffOption
    {
        public int rowid { get; set; }
        public int buff_id { get; set; }
        public int buff_type { get; set; }
        public int buff_level { get; set; }
        public int option_code { get; set; }
        public string option_name { get; set; }
        public string option_detail { get; set; }
        public int option_type { get; set; }
        public int option_value { get; set; }

        public BuffOption()
        {
        }

        /// <summary>
        /// Full field copy; BuffSetting.GetTotalOption relies on it so that adding into a total
        /// leaves the stored row unchanged.
        /// </summary>
        public BuffOption(BuffOption other)
        {
            rowid = other.rowid;
            buff_id = other.buff_id;
            buff_type = other.buff_type;
            buff_level = other.buff_level;
            option_code = other.option_code;
            option_name = other.option_name;
            option_detail = other.option_detail;
            option_type = other.option_type;
            option_value = other.option_value;
        }

        // 시뮬레이터의 버프 옵션 합계 목록에 보이는 글
        public override string ToString()
        {
            // Same format as ItemOption.ToString, for example "ATK 3%" when option_type is 2.
            return option_name + " " + option_value + (option_type == (int)VALUE_TYPE.PERCENT ? "%" : "");
        }
    }

    /// <summary>
    /// 버프 선택 목록의 한 행 (버프 키와 표시 정보)
    /// </summary>
    public class BuffBriefInfo
    {
        public int buff_id { get; set; }
        public int buff_type { get; set; }
        public int buff_level { get; set; }
        public string buff_name { get; set; }
        public string buff_detail { get; set; }
        public ImageSource buff_image { get; set; }

        public BuffBriefInfo()
        {
        }

        public BuffBriefInfo(BuffBriefInfo other)
        {
            buff_id = other.buff_id;
            buff_type = other.buff_type;
            buff_level = other.buff_level;
            buff_name = other.buff_name;
            buff_detail = other.buff_detail;
            buff_image = other.buff_image;
        }
    }

    /// <summary>
    /// 저장된 버프 하나와 그 옵션 목록
    /// </summary>
    public class BuffOptionInfo
    {
        public int buff_id { get; set; }
        public int buff_type { get; set; }
        public int buff_level { get; set; }
        public string buff_name { get; set; }
        public string buff_detail { get; set; }
        public ObservableCollection<BuffOption> buff_option { get; set; } = new ObservableCollection<BuffOption>();
        public ImageSource buff_Image { get; set; }
        // 시뮬레이터에서 켜진 버프인지
        public bool bIsActivate { get; set; }

        public BuffOptionInfo()
        {
        }

        public BuffOptionInfo(BuffOptionInfo other)
        {
            buff_id = other.buff_id;
            buff_type = other.buff_type;
            buff_level = other.buff_level;
            buff_name = other.buff_name;
            buff_detail = other.buff_detail;
            // New collection holding the same BuffOption objects, so adding or removing rows on
            // the copy leaves the source list as it was, while edits to a row are shared.
            buff_option = new ObservableCollection<BuffOption>(other.buff_option);
            buff_Image = other.buff_Image;
            bIsActivate = other.bIsActivate;
        }

        /// <summary>
        /// Copies only the display fields into a list row; the option list and the activation flag
        /// are not carried over.
        /// </summary>
        public BuffBriefInfo GetBuffBriefInfo()
        {
            return new BuffBriefInfo()
            {
                buff_id = buff_id,
                buff_type = buff_type,
                buff_level = buff_level,
                buff_name = buff_name,
                buff_detail = buff_detail,
                buff_image = buff_Image,
            };
        }
    }

    /// <summary>
    /// skill_info 테이블의 한 행
    /// </summary>
    public class RagDoramSkill
    {
        public int skill_id { get; set; }
        public string skill_name { get; set; }
        public string skill_detail { get; set; }
    }

    /// <summary>
    /// 스킬 공식에 쓰는 변수 이름과 설명
    /// </summary>
    public class FormulaVariableInfo
    {
        /// <summary>
        /// Set only in the constructor, so a variable's name and description cannot change
        /// afterwards.
        /// </summary>
        public string key_name { get; }
        public string description { get; }

        public FormulaVariableInfo(string key_name, string description)
        {
            this.key_name = key_name;
            this.description = description;
        }
    }

    /// <summary>
    /// 기본 스탯과 장비/버프로 더해진 값
    /// </summary>
    public class Status
    {
        public int Str { get; set; }
        public int Agi { get; set; }
        public int Vit { get; set; }
        public int Int { get; set; }
        public int Dex { get; set; }
        public int Luk { get; set; }
        /// <summary>
        /// The Extra values are kept apart from the base values instead of being added into them.
        /// </summary>
        public int StrExtra { get; set; }
        public int AgiExtra { get; set; }
        public int VitExtra { get; set; }
        public int IntExtra { get; set; }
        public int DexExtra { get; set; }
        public int LukExtra { get; set; }
    }

    /// <summary>
    /// 특성 스탯과 장비/버프로 더해진 값
    /// </summary>
    public class AttrStatus
    {
        public int Pow { get; set; }
        public int Sta { get; set; }
        public int Wis { get; set; }
        public int Spl { get; set; }
        public int Con { get; set; }
        public int Crt { get; set; }
        public int PowExtra { get; set; }
        public int StaExtra { get; set; }
        public int WisExtra { get; set; }
        public int SplExtra { get; set; }
        public int ConExtra { get; set; }
        public int CrtExtra { get; set; }
    }

    /// <summary>
    /// aspd_penalty_info 테이블의 한 행 (equip_type 1 무기, 2 방어구; left_weapon 1 왼손)
    /// </summary>
    public class AspdPenaltyInfo
    {
        public int equip_type { get; set; }
        public int equip_type_value { get; set; }
        public int left_weapon { get; set; }
        public int penalty_value { get; set; }
        public string equip_type_str { get; set; }
    }
}

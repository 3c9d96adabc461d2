using System.Collections.Generic;
using RagDoramSimulator;

namespace SQLiteWrapHelper
{
    /// <summary>
    /// 장비 (equipment_list, equipment_option_list) 와 옵션 정의 (option_info)
    /// 테이블, 열 이름은 호출하는 쪽의 고정 문자열이고 값은 인자로 넘긴다
    /// </summary>
    public partial class SQLiteWrapHelper
    {
        // partialMatch 가 true 이면 값이 들어간 행 (빈 값은 모든 행), false 이면 값과 같은 행
        private static string WhereColumn(string column, bool partialMatch)
        {
            return " WHERE " + column + (partialMatch ? " LIKE '%' || @p0 || '%'" : " = @p0");
        }

        public int SelectInstanceCount(string table, string column, string value, bool partialMatch)
        {
            return Scalar("SELECT COUNT(*) FROM " + table + WhereColumn(column, partialMatch), value ?? "");
        }

        public List<T> SelectInstance<T>(string table, string column, string value, bool partialMatch) where T : new()
        {
            return Query<T>("SELECT * FROM " + table + WhereColumn(column, partialMatch) + " ORDER BY rowid", value ?? "");
        }

        /// <summary>
        /// 값이 들어간 행 (빈 값은 모든 행) 을 orderBy 순으로 offset 부터 limit 개
        /// </summary>
        public List<T> SelectInstanceByPaging<T>(string table, string column, string value, string orderBy, int offset, int limit) where T : new()
        {
            return Query<T>("SELECT * FROM " + table + WhereColumn(column, true) + " ORDER BY " + orderBy + " LIMIT @p2 OFFSET @p1", value ?? "", offset, limit);
        }

        public int DeleteInstance(string table, string column, string value, bool partialMatch)
        {
            return Execute("DELETE FROM " + table + WhereColumn(column, partialMatch), value ?? "");
        }

        /// <summary>
        /// 이름에 검색어가 들어간 옵션 정의, option_code 순
        /// </summary>
        public List<OptionInfo> SelectOptionByPaging(string keyword, int offset, int limit)
        {
            return SelectInstanceByPaging<OptionInfo>("option_info", "option_name", keyword, "option_code", offset, limit);
        }

        public int InsertEquipmentInfo(EquipmentInfo info)
        {
            return Execute("INSERT INTO equipment_list (equip_id, item_id) VALUES (@p0, @p1)", info.equip_id, info.item_id);
        }

        /// <summary>
        /// 장비의 아이템을 바꾼다
        /// </summary>
        public int UpdateEquipmentList(EquipmentInfo info)
        {
            return Execute("UPDATE equipment_list SET item_id = @p1 WHERE equip_id = @p0", info.equip_id, info.item_id);
        }

        public int DeleteEquipmentInfo(EquipmentInfo info)
        {
            return Execute("DELETE FROM equipment_list WHERE equip_id = @p0", info.equip_id);
        }

        public int InsertItemOptionList(ItemOption option)
        {
            return Execute("INSERT INTO equipment_option_list (equip_id, option_code, option_name, option_detail, option_type, option_value) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                option.equip_id, option.option_code, option.option_name, option.option_detail, option.option_type, option.option_value);
        }

        /// <summary>
        /// 장비에 붙은 옵션 하나를 지운다 (같은 옵션이 여럿이면 그 중 하나)
        /// </summary>
        public int DeleteItemOptionList(ItemOption option)
        {
            return Execute("DELETE FROM equipment_option_list WHERE rowid = (SELECT rowid FROM equipment_option_list WHERE equip_id = @p0 AND option_code = @p1 AND option_type = @p2 AND option_value = @p3 LIMIT 1)",
                option.equip_id, option.option_code, option.option_type, option.option_value);
        }

        /// <summary>
        /// 새 옵션 정의, option_code 는 데이터베이스가 새로 매긴다 (기본 옵션 코드 다음부터)
        /// </summary>
        public int InsertItemOptionInfo(OptionInfo option)
        {
            return Execute("INSERT INTO option_info (option_name, option_detail) VALUES (@p0, @p1)", option.option_name, option.option_detail);
        }

        public int UpdateItemOptionInfo(OptionInfo option)
        {
            return Execute("UPDATE option_info SET option_name = @p1, option_detail = @p2 WHERE option_code = @p0", option.option_code, option.option_name, option.option_detail);
        }

        public int DeleteItemOptionInfo(OptionInfo option)
        {
            return Execute("DELETE FROM option_info WHERE option_code = @p0", option.option_code);
        }
    }
}

/*
 * Names the tables that DB file sync copies. The StringValue on each member holds the real table
 * name.
 */
namespace GlobalRagInfo
{
    /// <summary>
    /// DB 파일 동기화에서 가져올 테이블, 문자열은 테이블 이름
    /// </summary>
    public enum DATABASE_TABLE_INFO
    {
        [StringValue("iteminfo")] ITEMINFO,
        [StringValue("skill_info")] SKILLINFO,
        /// <summary>
        /// The table name comes from the string, not from the member name: USER_BLACK_LIST maps to
        /// aid_black_list.
        /// </summary>
        [StringValue("aid_black_list")] USER_BLACK_LIST,
        [StringValue("buff_list")] BUFF,
        [StringValue("buff_option_list")] BUFF_OPTION,
        [StringValue("job_level_status_weight")] JOB_STATUS_WEIGHT,
        [StringValue("job_level_attr_status_weight")] JOB_STATUS_WEIGHT_OPTION,
        [StringValue("costume_item")] COSTUMEITEM,
        [StringValue("costume_character_option")] COSTUMECHARACTEROPTION,
        [StringValue("equipment_list")] EQUIPINFO,
        [StringValue("equipment_option_list")] EQUIPMENT_OPTION_LIST,
    }
}

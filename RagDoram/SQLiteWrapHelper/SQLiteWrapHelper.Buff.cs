using System;
using RagDoramSimulator;

namespace SQLiteWrapHelper
{
    /// <summary>
    /// 버프 관리 창의 옵션 정의 (option_info)
    /// </summary>
    public partial class SQLiteWrapHelper
    {
        /// <summary>
        /// 옵션 정의를 수정하거나 (bModify) 새 코드로 추가한다, 영향을 받은 행의 수
        /// 새 코드는 가장 큰 코드 + 1 이고 기본 옵션 코드 (OPTION) 는 쓰지 않는다
        /// </summary>
        public int SaveOptionInfo(OptionInfo option, bool bModify)
        {
            if (bModify)
                return Execute("UPDATE option_info SET option_name = @p0, option_detail = @p1 WHERE option_code = @p2", option.option_name, option.option_detail, option.option_code);
            return Execute("INSERT INTO option_info (option_code, option_name, option_detail) VALUES ((SELECT MAX(IFNULL(MAX(option_code) + 1, 0), @p2) FROM option_info), @p0, @p1)",
                option.option_name, option.option_detail, Enum.GetNames(typeof(OPTION)).Length);
        }
    }
}

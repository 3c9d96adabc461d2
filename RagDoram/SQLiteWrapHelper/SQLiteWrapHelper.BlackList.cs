using System;

namespace SQLiteWrapHelper
{
    /// <summary>
    /// aid_black_list 테이블 (캐릭터 검색, 블랙리스트)
    /// </summary>
    public partial class SQLiteWrapHelper
    {
        /// <summary>
        /// 첫 행의 column 열 값, 행이 없으면 빈 문자열
        /// </summary>
        public string SelectInstance(string sql, string column)
        {
            using (var conn = Open())
            using (var cmd = CreateCommand(conn, sql, null))
            using (var reader = cmd.ExecuteReader())
                return reader.Read() ? Convert.ToString(reader[column]) : string.Empty;
        }
    }
}

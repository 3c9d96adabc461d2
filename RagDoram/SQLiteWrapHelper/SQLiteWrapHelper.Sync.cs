using GlobalRagInfo;

namespace SQLiteWrapHelper
{
    /// <summary>
    /// 아이템 수집과 DB 파일 동기화
    /// </summary>
    public partial class SQLiteWrapHelper
    {
        /// <summary>
        /// 종류별 아이템 수, ALL 은 전체 아이템 수
        /// </summary>
        public int SelectAllItemCount(ITEM_TYPE type)
        {
            if (type == ITEM_TYPE.ALL)
                return Scalar("SELECT COUNT(*) FROM iteminfo");
            return Scalar("SELECT COUNT(*) FROM iteminfo WHERE ItemType = @p0", type);
        }

        /// <summary>
        /// 다른 DB 파일의 테이블 행을 복사하고 (같은 키는 덮어쓴다) 복사한 행의 수를 반환한다
        /// 두 DB 중 한쪽에라도 테이블이 없으면 0
        /// </summary>
        public int ImportData(string dbPath, DATABASE_TABLE_INFO table)
        {
            string tableName = StringEnum.GetStringValue(table);
            using (var conn = Open())
            {
                using (var attach = CreateCommand(conn, "ATTACH DATABASE @p0 AS src", new object[] { dbPath }))
                    attach.ExecuteNonQuery();
                try
                {
                    using (var exists = CreateCommand(conn, "SELECT (SELECT COUNT(*) FROM main.sqlite_master WHERE type = 'table' AND name = @p0)"
                        + " * (SELECT COUNT(*) FROM src.sqlite_master WHERE type = 'table' AND name = @p0)", new object[] { tableName }))
                    {
                        if (System.Convert.ToInt32(exists.ExecuteScalar()) == 0)
                            return 0;
                    }
                    using (var copy = CreateCommand(conn, "INSERT OR REPLACE INTO main." + tableName + " SELECT * FROM src." + tableName, null))
                        return copy.ExecuteNonQuery();
                }
                finally
                {
                    using (var detach = CreateCommand(conn, "DETACH DATABASE src", null))
                        detach.ExecuteNonQuery();
                }
            }
        }
    }
}

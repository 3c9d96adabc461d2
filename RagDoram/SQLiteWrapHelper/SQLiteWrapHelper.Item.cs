/*
 * Maps DBItemInfo objects to rows of the iteminfo table through the shared Execute, Scalar and
 * Query helpers, passing every value as a numbered @p parameter. ITEM_COLUMNS and ItemValues must
 * name the same fourteen columns in the same order, because insert and update bind @p0 to @p13 by
 * position. Counting and paging use the same LIKE substring test on ItemName, so a count and a
 * page request with the same keyword describe the same set of rows.
 */
using System.Collections.Generic;
using RagDoram;

namespace SQLiteWrapHelper
{
    /// <summary>
    /// iteminfo 테이블
    /// </summary>
    public partial class SQLiteWrapHelper
    {
        private const string ITEM_COLUMNS = "ItemID, ItemName, ItemSlotCount, ItemType, ItemCategory, ItemPosition, ItemWeight, ItemPrice, ItemRequireLevel, ItemLevel, ItemAttack, ItemDefense, ItemDetail, ItemImageUrl";

        private static object[] ItemValues(DBItemInfo info)
        {
            return new object[] { info.ItemID, info.ItemName, info.ItemSlotCount, info.ItemType, info.ItemCategory, info.ItemPosition, info.ItemWeight,
                info.ItemPrice, info.ItemRequireLevel, info.ItemLevel, info.ItemAttack, info.ItemDefense, info.ItemDetail, info.ItemImageUrl };
        }

        /// <summary>
        /// 아이템을 추가한다. 같은 ID 가 이미 있으면 추가하지 않고 false (다시 수집할 때는 건너뛴다)
        /// </summary>
        public bool InsertItem(DBItemInfo info)
        {
            // On a constraint conflict, INSERT OR IGNORE skips the row instead of failing, so
            // Execute reports 0 rows and the method returns false.
            return Execute("INSERT OR IGNORE INTO iteminfo (" + ITEM_COLUMNS + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)",
                ItemValues(info)) > 0;
        }

        /// <summary>
        /// ID 의 아이템, 없으면 null
        /// </summary>
        public DBItemInfo SelectItemByItemID(string itemID)
        {
            // Query fills DBItemInfo members by column name; only the first matching row is
            // returned.
            List<DBItemInfo> list = Query<DBItemInfo>("SELECT * FROM iteminfo WHERE ItemID = @p0", itemID);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// oldItemID 의 행을 새 정보로 바꾼다 (ID 도 바뀔 수 있다)
        /// </summary>
        public bool UpdateItemInfoByID(uint oldItemID, DBItemInfo info)
        {
            // oldItemID is appended as the fifteenth value, so it binds to @p14 in the WHERE
            // clause while @p0 carries the new ID; for example, old 501 with info.ItemID 502
            // rewrites row 501 so that it becomes 502.
            List<object> args = new List<object>(ItemValues(info)) { oldItemID };
            return Execute("UPDATE iteminfo SET ItemID = @p0, ItemName = @p1, ItemSlotCount = @p2, ItemType = @p3, ItemCategory = @p4, ItemPosition = @p5, ItemWeight = @p6, "
                + "ItemPrice = @p7, ItemRequireLevel = @p8, ItemLevel = @p9, ItemAttack = @p10, ItemDefense = @p11, ItemDetail = @p12, ItemImageUrl = @p13 WHERE ItemID = @p14",
                args.ToArray()) > 0;
        }

        public bool DeleteItemInfoByID(uint itemID)
        {
            return Execute("DELETE FROM iteminfo WHERE ItemID = @p0", itemID) > 0;
        }

        /// <summary>
        /// 이름에 검색어가 들어간 아이템 수
        /// </summary>
        public int SelectItemCount(string keyword)
        {
            // A null keyword becomes "", giving the pattern '%%', which matches every row whose
            // ItemName is not NULL.
            return Scalar("SELECT COUNT(*) FROM iteminfo WHERE ItemName LIKE '%' || @p0 || '%'", keyword ?? "");
        }

        public List<DBItemInfo> SelectItemByPaging(string keyword, int offset, int count)
        {
            // Offset binds to @p1 and count to @p2; for example, offset 40 and count 20 return the
            // 41st to 60th matches in ItemID order.
            return Query<DBItemInfo>("SELECT * FROM iteminfo WHERE ItemName LIKE '%' || @p0 || '%' ORDER BY ItemID LIMIT @p2 OFFSET @p1", keyword ?? "", offset, count);
        }
    }
}

/*
 * Holds one iteminfo row: a uint ID, an ITEM_TYPE, text fields and an image. A copy constructor
 * duplicates a row field by field.
 */
using GlobalRagInfo;
using System.Windows.Media;

namespace RagDoram
{
    /// <summary>
    /// iteminfo 테이블의 한 행
    /// </summary>
    public class DBItemInfo
    {
        public uint ItemID { get; set; }
        public string ItemName { get; set; }
        public string ItemSlotCount { get; set; }
        /// <summary>
        /// ItemType is the only enum field. Numeric-looking values such as weight, price, levels,
        /// attack and defense are kept as strings in this class.
        /// </summary>
        public ITEM_TYPE ItemType { get; set; }
        public string ItemCategory { get; set; }
        public string ItemPosition { get; set; }
        public string ItemWeight { get; set; }
        public string ItemPrice { get; set; }
        public string ItemRequireLevel { get; set; }
        public string ItemLevel { get; set; }
        public string ItemAttack { get; set; }
        public string ItemDefense { get; set; }
        public string ItemDetail { get; set; }
        public string ItemImageUrl { get; set; }
        public ImageSource ItemImage { get; set; }

        public DBItemInfo()
        {
        }

        /// <summary>
        /// Copies every property from other. Strings are immutable, so sharing them is harmless,
        /// but ItemImage is a reference, so the copy and the source point to the same ImageSource
        /// object.
        /// </summary>
        public DBItemInfo(DBItemInfo other)
        {
            ItemID = other.ItemID;
            ItemName = other.ItemName;
            ItemSlotCount = other.ItemSlotCount;
            ItemType = other.ItemType;
            ItemCategory = other.ItemCategory;
            ItemPosition = other.ItemPosition;
            ItemWeight = other.ItemWeight;
            ItemPrice = other.ItemPrice;
            ItemRequireLevel = other.ItemRequireLevel;
            ItemLevel = other.ItemLevel;
            ItemAttack = other.ItemAttack;
            ItemDefense = other.ItemDefense;
            ItemDetail = other.ItemDetail;
            ItemImageUrl = other.ItemImageUrl;
            ItemImage = other.ItemImage;
        }
    }
}

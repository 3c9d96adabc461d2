using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using GlobalRagInfo;

namespace RagDoram
{
    /// <summary>
    /// 아이템 가이드 페이지의 HTML 을 아이템 정보로 바꾼다
    /// </summary>
    public class RagHtmlParser
    {
        /// <summary>
        /// 목록 페이지의 아이템 (ID, 종류). 마지막 페이지를 지나면 빈 목록
        /// </summary>
        public List<DBItemInfo> ParseItemInfoListPage(string html)
        {
            List<DBItemInfo> list = new List<DBItemInfo>();
            foreach (Match match in Regex.Matches(html, @"itemview\.asp\?itemSeq=(\d+)&(?:amp;)?ID=(\d+)", RegexOptions.IgnoreCase))
            {
                list.Add(new DBItemInfo
                {
                    ItemType = (ITEM_TYPE)Convert.ToInt32(match.Groups[1].Value),
                    ItemID = Convert.ToUInt32(match.Groups[2].Value)
                });
            }
            return list;
        }

        /// <summary>
        /// 상세 페이지의 아이템 정보. ID 와 종류는 목록에서 얻은 값을 쓴다
        /// </summary>
        public DBItemInfo ParseItemInfoPage(string html, DBItemInfo basic)
        {
            DBItemInfo info = new DBItemInfo { ItemID = basic.ItemID, ItemType = basic.ItemType };
            foreach (Match match in Regex.Matches(html, @"<th>(.*?)</th>\s*<td>(.*?)</td>", RegexOptions.Singleline))
            {
                string value = WebUtility.HtmlDecode(match.Groups[2].Value.Trim());
                switch (match.Groups[1].Value.Trim())
                {
                    case "이름": info.ItemName = value; break;
                    case "슬롯": info.ItemSlotCount = value; break;
                    case "분류": info.ItemCategory = value; break;
                    case "장착 위치": info.ItemPosition = value; break;
                    case "무게": info.ItemWeight = value; break;
                    case "가격": info.ItemPrice = value; break;
                    case "요구 레벨": info.ItemRequireLevel = value; break;
                    case "레벨": info.ItemLevel = value; break;
                    case "공격력": info.ItemAttack = value; break;
                    case "방어력": info.ItemDefense = value; break;
                }
            }
            // 상세 설명은 HTML 그대로 저장한다
            Match detail = Regex.Match(html, @"<div class=""itemDetail"">(.*?)</div>", RegexOptions.Singleline);
            info.ItemDetail = detail.Groups[1].Value.Trim();
            // 이미지 주소는 아이템 가이드 주소를 기준으로 한 절대 주소로 만든다
            Match image = Regex.Match(html, @"<img class=""itemImage"" src=""([^""]+)""");
            if (image.Success)
                info.ItemImageUrl = new Uri(new Uri(HtmlHelper.ITEM_GUIDE_URL), WebUtility.HtmlDecode(image.Groups[1].Value)).ToString();
            return info;
        }
    }
}

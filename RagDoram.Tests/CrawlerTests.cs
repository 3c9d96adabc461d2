/*
 * Runs the item crawl end to end against the guide server set in RAGDORAM_ITEM_GUIDE_URL. Weapon
 * list pages are parsed into DBItemInfo entries, each entry's detail page fills it in, and
 * InsertItem stores it. The file also checks the empty page that ends the crawl, and that Abort on
 * AbortableBackgroundWorker finishes a run as cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GlobalRagInfo;
using Xunit;

namespace RagDoram.Tests
{
    /// <summary>
    /// 아이템 수집 (아이템 가이드 대역 서버 stubs/ItemGuide 가 RAGDORAM_ITEM_GUIDE_URL 에서 돌고 있어야 한다)
    /// </summary>
    public class CrawlerTests
    {
        private const string WEAPON_LIST_URL = "http://ro.gnjoy.com/guide/runemidgarts/itemWeaponList.asp?ordername=Seq&ordertype=ASC&curpage=";

        private static string Read(HtmlHelper html, string url)
        {
            // Fails with a clear message, instead of a network error, when the server setting is
            // missing.
            Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable(HtmlHelper.ITEM_GUIDE_URL_SETTING)), "대역 서버 주소(RAGDORAM_ITEM_GUIDE_URL)가 없다");
            // Each call configures the HtmlHelper again before reading, so one helper serves every
            // page.
            html.SetHtmlInfo(url, HttpRequestType.GET, Encoding.GetEncoding("UTF-8"), null);
            return html.ReadHtml();
        }

        [Fact]
        public async Task CrawlingWeaponsFillsItemInfo()
        {
            using var test = new TestDatabase();
            HtmlHelper html = new HtmlHelper();
            RagHtmlParser parser = new RagHtmlParser();
            DBItemInfo last = null;
            // PageRagWebCrawler.SaveItemInfo 와 같은 순서: 목록 페이지 -> 상세 페이지 -> InsertItem
            for (int num = 1; ; num++)
            {
                List<DBItemInfo> list = parser.ParseItemInfoListPage(Read(html, WEAPON_LIST_URL + num));
                if (list.Count == 0)
                    break;
                foreach (DBItemInfo item in list)
                {
                    // The detail page is addressed by the item's type number and ID.
                    // ParseItemInfoPage returns the filled item, which is kept in last.
                    last = parser.ParseItemInfoPage(Read(html, "http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?itemSeq="
                        + Convert.ToInt32(item.ItemType) + "&ID=" + item.ItemID), item);
                    Assert.True(test.Db.InsertItem(last));
                }
            }

            Assert.Equal(3, test.Db.SelectAllItemCount(ITEM_TYPE.WEAPON));
            DBItemInfo knife = test.Db.SelectItemByItemID("1201");
            Assert.Equal("나이프", knife.ItemName);
            Assert.Equal(ITEM_TYPE.WEAPON, knife.ItemType);
            Assert.Equal("단검", knife.ItemCategory);
            Assert.Equal("짧은 단검.<br><font color=\"#0000ff\">계열 : 단검</font>", knife.ItemDetail);
            Assert.Equal("한손 지팡이", test.Db.SelectItemByItemID("1601").ItemCategory);
            // 이미지 주소는 설정된 주소로 바뀌어 내려받아진다
            Assert.Equal("http://ro.gnjoy.com/image/item/1601.png", last.ItemImageUrl);
            // last is 1601, the only item on the final page. ApplyItemGuideUrl turns its stored
            // address into one on the configured server before the download.
            Assert.NotEmpty(await HtmlHelper.Client.GetByteArrayAsync(HtmlHelper.ApplyItemGuideUrl(last.ItemImageUrl)));
        }

        [Fact]
        public void ListPagePastTheLastIsEmpty()
        {
            HtmlHelper html = new HtmlHelper();
            RagHtmlParser parser = new RagHtmlParser();
            DBItemInfo item = Assert.Single(parser.ParseItemInfoListPage(Read(html, WEAPON_LIST_URL + 2)));
            Assert.Equal(1601u, item.ItemID);
            Assert.Equal(ITEM_TYPE.WEAPON, item.ItemType);
            Assert.Empty(parser.ParseItemInfoListPage(Read(html, WEAPON_LIST_URL + 3)));
        }

        [Fact]
        public void AbortStopsTheWorkerAsCancelled()
        {
            AbortableBackgroundWorker worker = new AbortableBackgroundWorker { WorkerSupportsCancellation = true };
            bool cancelled = false;
            using ManualResetEventSlim done = new ManualResetEventSlim();
            // The handler exits only once CancellationPending turns true, so the run can end only
            // through the cancellation Abort causes.
            worker.DoWork += (s, e) => { while (!worker.CancellationPending) Thread.Sleep(10); };
            worker.RunWorkerCompleted += (s, e) => { cancelled = e.Cancelled; done.Set(); };
            worker.RunWorkerAsync();
            worker.Abort();
            // Wait returns false after 5 seconds, so the test fails instead of hanging if the
            // worker never completes.
            Assert.True(done.Wait(5000));
            Assert.True(cancelled);
        }
    }
}

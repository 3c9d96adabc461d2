using System;
using System.Net.Http;
using System.Text;

namespace RagDoram
{
    /// <summary>
    /// HTTP 요청 방식
    /// </summary>
    public enum HttpRequestType
    {
        GET,
    }

    /// <summary>
    /// 웹 페이지의 HTML 을 읽어온다
    /// 아이템 가이드 주소(http://ro.gnjoy.com)는 환경 변수 RAGDORAM_ITEM_GUIDE_URL 로 바꿀 수 있다
    /// </summary>
    public class HtmlHelper
    {
        public const string ITEM_GUIDE_URL = "http://ro.gnjoy.com";
        public const string ITEM_GUIDE_URL_SETTING = "RAGDORAM_ITEM_GUIDE_URL";

        public static readonly HttpClient Client = new HttpClient();

        private string url;
        private Encoding encoding;

        /// <summary>
        /// 요청할 주소, 방식, 문자 인코딩을 정한다 (요청 본문은 GET 에서 쓰지 않는다)
        /// </summary>
        public void SetHtmlInfo(string url, HttpRequestType type, Encoding encoding, string postData)
        {
            this.url = url;
            this.encoding = encoding;
        }

        /// <summary>
        /// 요청을 보내고 응답 본문을 문자열로 반환한다
        /// </summary>
        public string ReadHtml()
        {
            using (HttpResponseMessage response = Client.Send(new HttpRequestMessage(HttpMethod.Get, ApplyItemGuideUrl(url))))
            {
                response.EnsureSuccessStatusCode();
                return encoding.GetString(response.Content.ReadAsByteArrayAsync().Result);
            }
        }

        /// <summary>
        /// 기본 아이템 가이드 주소로 시작하면 설정된 주소로 바꾼다
        /// </summary>
        public static string ApplyItemGuideUrl(string url)
        {
            string setting = Environment.GetEnvironmentVariable(ITEM_GUIDE_URL_SETTING);
            if (string.IsNullOrEmpty(setting) || !url.StartsWith(ITEM_GUIDE_URL, StringComparison.OrdinalIgnoreCase))
                return url;
            return setting.TrimEnd('/') + url.Substring(ITEM_GUIDE_URL.Length);
        }
    }
}

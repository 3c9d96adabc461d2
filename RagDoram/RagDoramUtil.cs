using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;

namespace RagDoram
{
    /// <summary>
    /// 공통 도우미
    /// </summary>
    public static class RagDoramUtil
    {
        /// <summary>
        /// 그림 파일을 읽어 온다. 파일을 잠그지 않도록 메모리로 모두 읽은 뒤 닫는다
        /// </summary>
        public static BitmapImage BitmapFromUri(string filePath)
        {
            BitmapImage bitmap = new BitmapImage();
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
            }
            bitmap.Freeze();
            return bitmap;
        }

        /// <summary>
        /// 숫자로만 이루어진 문자열인지 확인한다 (빈 문자열은 숫자가 아님)
        /// </summary>
        public static bool IsNumeric(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^[0-9]+$");
        }

        /// <summary>
        /// 새 고유 식별자 문자열
        /// </summary>
        public static string GenerateUUID()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// 줄바꿈을 &lt;br&gt; 로 바꾸어 저장한다
        /// </summary>
        public static string EndlineToHTML(string text)
        {
            if (text == null) return null;
            return text.Replace("\r\n", "<br>").Replace("\n", "<br>");
        }

        /// <summary>
        /// HTML 태그를 지운다. &lt;br&gt; 은 줄바꿈으로 되돌린다
        /// </summary>
        public static string StripHTML(string html)
        {
            if (html == null) return null;
            string text = Regex.Replace(html, @"<br\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", string.Empty);
            return text.Replace("&nbsp;", " ").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
        }
    }
}

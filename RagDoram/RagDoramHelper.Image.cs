/*
 * Downloads an image through the shared HtmlHelper client, after swapping in the item guide
 * address as ApplyItemGuideUrl does. It decodes the image with System.Drawing and writes it to
 * path in the given format, for example re-encoding a downloaded GIF as PNG.
 */
using System;
using System.Drawing.Imaging;
using System.IO;

namespace RagDoram
{
    public partial class RagDoramHelper
    {
        /// <summary>
        /// 이미지를 내려받아 지정한 형식으로 저장한다. 저장할 폴더가 없으면 만든다
        /// </summary>
        public bool SaveImage(string url, string path, ImageFormat format)
        {
            try
            {
                byte[] data = HtmlHelper.Client.GetByteArrayAsync(HtmlHelper.ApplyItemGuideUrl(url)).Result;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (MemoryStream stream = new MemoryStream(data))
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                {
                    image.Save(path, format);
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure, from the download to the save, is reported only as false.
                return false;
            }
        }
    }
}

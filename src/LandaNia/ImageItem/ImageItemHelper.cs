/*
 * Builds the folder name and the meta file used when clips are copied into an archive folder.
 * GetArchiveFolderName derives a name from the A track's creation time and file name.
 * CreateMetaFile writes a small UTF-8 HTML page listing a clip's name, creation date and track
 * file names into a folder that must already exist, since File.WriteAllText does not create
 * directories.
 */
using System.IO;
using System.Net;
using System.Text;
using LandaNia.Properties;

namespace LandaNia.ImageItem
{
    /// <summary>
    /// アーカイブへのコピーで使う補助処理
    /// </summary>
    public static class ImageItemHelper
    {
        /// <summary>
        /// アーカイブ先のクリップのフォルダ名（Aトラックの作成日時＋クリップ名）。
        /// 同じクリップは毎回同じ名前になるので、再コピーではコピー済みのファイルが見つかる
        /// </summary>
        public static string GetArchiveFolderName(string trackAPath)
        {
            // The time is formatted to the second, so a file 01A_0012.MP4 created at 10:00:05
            // gives yyyyMMdd_100005_01A_0012 with the date filled in.
            return string.Format("{0:yyyyMMdd_HHmmss}_{1}",
                File.GetCreationTime(trackAPath),
                Path.GetFileNameWithoutExtension(trackAPath));
        }

        /// <summary>
        /// クリップ名・作成日時・4トラックのファイル名をメタファイルに書き出す
        /// </summary>
        public static void CreateMetaFile(string folderPath, ImageItem item)
        {
            StringBuilder html = new StringBuilder();
            html.AppendLine("<html>");
            // The clip name is HTML-encoded so characters such as < or & in it cannot break the
            // markup.
            html.AppendLine("<head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(item.Text) + "</title></head>");
            html.AppendLine("<body>");
            html.AppendLine("<h1>" + WebUtility.HtmlEncode(item.Text) + "</h1>");
            // The slash in this custom format is replaced by the current culture's date separator,
            // so the text can differ between locales.
            html.AppendLine("<p>" + item.CreationDate.ToString("yyyy/MM/dd HH:mm:ss") + "</p>");
            html.AppendLine("<ul>");
            // Each track path gives one list entry holding only its file name, so the meta file
            // never shows where the tracks were read from.
            foreach (string url in item.FileURLs)
            {
                html.AppendLine("<li>" + WebUtility.HtmlEncode(Path.GetFileName(url)) + "</li>");
            }
            html.AppendLine("</ul>");
            html.AppendLine("</body>");
            html.AppendLine("</html>");

            // Any existing meta file is overwritten, and Encoding.UTF8 writes a byte order mark at
            // the start.
            File.WriteAllText(Path.Combine(folderPath, Resources.String_MetaFileName), html.ToString(), Encoding.UTF8);
        }
    }
}

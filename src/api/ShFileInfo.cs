using System.Drawing;
using System.IO;

using red_horn.Properties;

namespace ixmeren.api
{
    /// <summary>
    /// ファイルの種類名とアイコン
    /// <br/>Managed code only, so no shell is needed.
    /// </summary>
    static class ShFileInfo
    {
        /// <summary>
        /// A folder is "ファイル フォルダー"; a file is its extension in capitals followed by " ファイル".
        /// </summary>
        internal static string GetType(string path)
        {
            if (Directory.Exists(path))
            {
                return "ファイル フォルダー";
            }

            string ext = Path.GetExtension(path).TrimStart('.').ToUpper();
            return (ext == "") ? "ファイル" : ext + " ファイル";
        }

        /// <summary>
        /// Never fails, so FileViewer adds one image for every row.
        /// </summary>
        internal static Icon GetIcon(string path)
        {
            if (Directory.Exists(path))
            {
                return Resources.folder_closed_16x16;
            }

            Icon icon = null;
            try
            {
                icon = Icon.ExtractAssociatedIcon(path);
            }
            catch
            {
            }
            return icon ?? Resources.Generic_Document;
        }
    }
}

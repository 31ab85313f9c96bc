/*
 * Classifies a path by its lower-cased file extension against the configured Binary, Text, Csv and
 * Tab lists, checked in that order, so the first list containing the extension wins. CheckFormat
 * reports folders as Directory, treats unlisted existing files as Binary and gives None otherwise.
 * CheckFormatFileOnly gives Null for folders, missing paths and unlisted extensions. Both refuse
 * the running executable and a second fixed executable name beside it.
 */
using System;
using System.IO;
using ixmeren.preferences.xml;

namespace ixmeren.utils.file
{
    /// <summary>
    /// 指定されたファイルの形式を調べる。
    /// </summary>
    class FileFormat
    {
        internal static FileFormats CheckFormat(string path, TypeOfExtensions typeext)
        {
            string appExe = System.Windows.Forms.Application.ExecutablePath;
            string appDir = new FileInfo(appExe).DirectoryName;
            // Paths are matched to these by exact string equality, so a path spelled differently
            // (other case, relative form) is not excluded.
            string appExeD = appDir + @"\red horn.vshost.exe";
            FileFormats format = FileFormats.None;

            if (path == appExe || path == appExeD)
            {
                return format;
            }

            if (File.Exists(path))
            {
                // Extension keeps the leading dot and is empty for a name without one, so list
                // entries must look like ".txt" in lower case to match.
                string ext = new FileInfo(path).Extension.ToLower();

                foreach (string extBin in typeext.Binary)
                {
                    if (extBin == ext)
                    {
                        format = FileFormats.Binary;
                        return format;
                    }
                }

                foreach (string extText in typeext.Text)
                {
                    if (extText == ext)
                    {
                        format = FileFormats.Text;
                        return format;
                    }
                }

                foreach (string extCsv in typeext.Csv)
                {
                    if (extCsv == ext)
                    {
                        format = FileFormats.Csv;
                        return format;
                    }
                }

                foreach (string extTab in typeext.Tab)
                {
                    if (extTab == ext)
                    {
                        format = FileFormats.Tab;
                        return format;
                    }
                }
                // An existing file whose extension is in no list falls back to Binary, e.g.
                // "data.xyz" when .xyz is unlisted.
                return FileFormats.Binary;
            }
            else if (Directory.Exists(path))
            {   //トレイ
                // A folder is checked only after the file test fails, so a path that exists as a
                // file never reaches here.
                format = FileFormats.Directory;
            }
            
            return format;
        }

        /// <summary>
        /// ファイルのフォーマットを確認する(フォルダは受け入れない)
        /// </summary>
        internal static FileFormats CheckFormatFileOnly(string path, TypeOfExtensions typeext)
        {
            string appExe = System.Windows.Forms.Application.ExecutablePath;
            string appDir = new FileInfo(appExe).DirectoryName;
            string appExeD = appDir + @"\red horn.vshost.exe";
            FileFormats format = FileFormats.Null;

            if (path == appExe || path == appExeD)
            {
                return format;
            }

            // No Directory.Exists branch follows, so a folder path drops through to the final
            // return with Null.
            if (File.Exists(path))
            {
                string ext = new FileInfo(path).Extension.ToLower();

                foreach (string extBin in typeext.Binary)
                {
                    if (extBin == ext)
                    {
                        format = FileFormats.Binary;
                        return format;
                    }
                }

                foreach (string extText in typeext.Text)
                {
                    if (extText == ext)
                    {
                        format = FileFormats.Text;
                        return format;
                    }
                }

                foreach (string extCsv in typeext.Csv)
                {
                    if (extCsv == ext)
                    {
                        format = FileFormats.Csv;
                        return format;
                    }
                }

                foreach (string extTab in typeext.Tab)
                {
                    if (extTab == ext)
                    {
                        format = FileFormats.Tab;
                        return format;
                    }
                }
            }
            return format;
        }
    }
}

/*
 * Static helpers that read a whole file as text, as lines or as raw bytes. The two text readers
 * pick the encoding with EncodeManaged.Check. Every reader disposes its stream in finally and
 * turns failures into a new Exception carrying a short message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using ixmeren.utils.encode;

namespace ixmeren.utils.file
{
    class FileManipurate
    {
        #region loads

        /// <summary>
        /// テキストファイルを読み込む
        /// </summary>
        internal static string Read(string path)
        {
            string lines = "";

            StreamReader sr = null;
            try
            {
                //読み込みスタイルを決定する
                Encoding encoding = EncodeManaged.Check(path);
                sr = new StreamReader(path, encoding);


                lines = sr.ReadToEnd();


                sr.Close();


            }
            catch
            {
                // Every failure, whether from encoding detection or from reading, becomes the same
                // exception, and the original error is not kept.
                throw new Exception("FileManipurate ReadLine");
            }
            finally
            {
                if (sr != null)
                {
                    sr.Dispose();
                }
            }

            return lines;
        }



        /// <summary>
        /// インスタンスファイルローダー
        /// </summary>
        /// <param name="path">対象のファイルパス</param>
        /// <returns></returns>
        internal static string[] ReadLine(string path)
        {
            List<string> lines = new List<string>();

            StreamReader sr = null;
            try
            {
                //読み込みスタイルを決定する
                Encoding encoding = EncodeManaged.Check(path);
                sr = new StreamReader(path, encoding);


                while (!sr.EndOfStream)
                {
                    // ReadLine drops the line terminators, and an empty file yields an empty
                    // array.
                    lines.Add(sr.ReadLine());
                }

                sr.Close();


            }
            catch
            {
                throw new Exception("FileManipurate ReadLine");
            }
            finally
            {
                if (sr != null)
                {
                    sr.Dispose();
                }
            }

            return lines.ToArray();
        }


        /// <summary>
        /// バイナリデータ読み込み
        /// </summary>
        internal static byte[] ReadBytes(string path)
        {
            byte[] bytes = new byte[0];


            //バイナリファイルを読み込む
            FileStream fs = null;
            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                // The buffer is sized from the file length before reading. If the file shrinks
                // meanwhile, Read returns 0, the loop ends and the unread tail stays zero.
                bytes = new byte[fs.Length];
                // Read may return fewer bytes than asked, so it is called until the buffer is full.
                int read = 0, count;
                while (read < bytes.Length && (count = fs.Read(bytes, read, bytes.Length - read)) > 0)
                {
                    read += count;
                }

                fs.Close();
            }
            catch (FileNotFoundException)
            {
                throw new Exception(
                    String.Format("{0}はありません", path));
            }
            catch (OutOfMemoryException)
            {
                // An OutOfMemoryException, such as one raised while allocating the buffer, is
                // reported with its own message naming the path.
                throw new Exception(
                    String.Format("{0}のファイルサイズは解析不可能です", path));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Other failures, for example denied access, get a generic read-failure message
                // naming the path after the original message is written to the console.
                throw new Exception(
                    String.Format("{0}の読込みに失敗しました", path));
            }
            finally
            {
                if (fs != null)
                {
                    fs.Dispose();
                }
            }

            return bytes;
        }




        #endregion







    }
}

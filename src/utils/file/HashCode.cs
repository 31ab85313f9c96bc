/*
 * Computes file digests with the .NET MD5, SHA1, SHA256, SHA384 and SHA512 implementations and
 * returns them as uppercase hex strings, or as raw bytes for SHA256. The MD5 and SHA1 methods
 * stream the file through ComputeHash and return an empty string when anything fails. The SHA-2
 * methods read the whole file into memory, feed it in 1024-byte blocks and let exceptions reach
 * the caller. The two groups differ on an empty file: MD5 and SHA1 hash it, while the SHA-2
 * methods return an empty result without hashing.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;


namespace ixmeren.utils.file
{
    /// <summary>
    /// HashCode処理用クラス
    /// </summary>
    internal class HashCode
    {
        /// <summary>
        /// MD5のハッシュ値取得メソッド
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>ハッシュ値</returns>
        internal static string CheckMD5(string path)
        {
            MD5 md5 = null;
            string s = "";
            FileStream fns = null;

            try
            {
                // FileShare.Read lets other readers keep the file open during hashing while
                // refusing writers.
                fns = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                md5 = MD5.Create();
                byte[] md5Hash = md5.ComputeHash(fns);
                // BitConverter.ToString gives uppercase hex pairs separated by dashes, so bytes
                // 0x0A and 0xFF become "0A-FF"; the dashes are stripped on return.
                s = BitConverter.ToString(md5Hash);
                fns.Close();
            }
            catch
            {

            }
            finally
            {
                if (fns != null)
                {
                    fns.Dispose();
                }
                if (md5 != null)
                {
                    md5.Dispose();
                }
            }

            // Any failure to open or read the file leaves s empty, so the result is an empty
            // string rather than an exception; success gives 32 hex characters (16 bytes).
            return s.Replace("-", "");
        }

        /// <summary>
        /// SHA1のハッシュ値取得メソッド
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>ハッシュ値</returns>
        internal static string CheckSHA1(string path)
        {
            string s = "";

            FileStream fns = null;
            SHA1 sha1 = null;

            try
            {
                fns = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                sha1 = SHA1.Create();
                byte[] sha1Hash = sha1.ComputeHash(fns);
                s = BitConverter.ToString(sha1Hash);
                fns.Close();
            }
            catch
            {

            }
            finally
            {
                if (fns != null)
                {
                    fns.Dispose();
                }
                if (sha1 != null)
                {
                    sha1.Dispose();
                }
            }

            // SHA1 gives 40 hex characters (20 bytes) on success and an empty string on any
            // failure.
            return s.Replace("-", "");
        }

        /// <summary>
        /// SHA256のハッシュ値取得メソッド
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>ハッシュ値</returns>
        internal static string CheckSHA256(string path)
        {
            StringBuilder s = new StringBuilder();
            SHA256 _sha = null;

            try
            {
                // The whole file is loaded into memory before hashing, so memory use grows with
                // file size.
                byte[] datas = System.IO.File.ReadAllBytes(path);

                // An empty file returns an empty string instead of the digest of zero bytes, which
                // is the same value the MD5 and SHA1 methods return on failure.
                if (datas.Length == 0)
                {
                    return "";
                }

                _sha = SHA256.Create();

                const int blockSize = 1024;

                int blockStart = 0;
                int dataLen = datas.Length;
                while (blockStart < dataLen)
                {
                    // Strict less-than sends the last chunk to TransformFinalBlock even when it is
                    // a full 1024 bytes, and Hash is only valid after that call. For 2500 bytes,
                    // offsets 0 and 1024 go through TransformBlock, offset 2048 passes the
                    // remaining 452 bytes as the final block, and then blockStart reaches 3072 and
                    // the loop ends. For exactly 1024 bytes, 0 + 1024 < 1024 is false, so the
                    // single call is TransformFinalBlock.
                    if (blockStart + blockSize < dataLen)
                    {
                        _sha.TransformBlock(datas, blockStart, blockSize, null, 0);
                    }
                    else
                    {
                        _sha.TransformFinalBlock(datas, blockStart, dataLen - blockStart);
                    }
                    blockStart += blockSize;
                }

                for (int i = 0, n = _sha.Hash.Length; i < n; i++)
                {
                    // X2 writes each byte as two uppercase hex digits, so SHA256 yields 64
                    // characters in the same style as the MD5 and SHA1 results.
                    s.AppendFormat("{0:X2}", _sha.Hash[i]);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (_sha != null)
                {
                    _sha.Dispose();
                }
            }

            return s.ToString();
        }

        /// <summary>
        /// SHA384のハッシュ値取得メソッド
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>ハッシュ値</returns>
        internal static string CheckSHA384(string path)
        {
            StringBuilder s = new StringBuilder();
            SHA384 _sha = null;

            try
            {
                byte[] datas = System.IO.File.ReadAllBytes(path);

                if (datas.Length == 0)
                {
                    return "";
                }

                _sha = SHA384.Create();

                const int blockSize = 1024;

                int blockStart = 0;
                int dataLen = datas.Length;
                while (blockStart < dataLen)
                {
                    // Same blocking as CheckSHA256: every full block before the last goes through
                    // TransformBlock, and the remainder finishes the hash.
                    if (blockStart + blockSize < dataLen)
                    {
                        _sha.TransformBlock(datas, blockStart, blockSize, null, 0);
                    }
                    else
                    {
                        _sha.TransformFinalBlock(datas, blockStart, dataLen - blockStart);
                    }
                    blockStart += blockSize;
                }

                // SHA384 gives 48 bytes, which is 96 hex characters.
                for (int i = 0, n = _sha.Hash.Length; i < n; i++)
                {
                    s.AppendFormat("{0:X2}", _sha.Hash[i]);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (_sha != null)
                {
                    _sha.Dispose();
                }
            }

            return s.ToString();
        }

        /// <summary>
        /// SHA512のハッシュ値取得メソッド
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>ハッシュ値</returns>
        internal static string CheckSHA512(string path)
        {
            StringBuilder s = new StringBuilder();
            SHA512 _sha = null;

            try
            {
                byte[] datas = System.IO.File.ReadAllBytes(path);

                if (datas.Length == 0)
                {
                    return "";
                }

                _sha = SHA512.Create();

                const int blockSize = 1024;

                int blockStart = 0;
                int dataLen = datas.Length;
                while (blockStart < dataLen)
                {
                    // Same block loop as CheckSHA256, ending with one TransformFinalBlock call.
                    if (blockStart + blockSize < dataLen)
                    {
                        _sha.TransformBlock(datas, blockStart, blockSize, null, 0);
                    }
                    else
                    {
                        _sha.TransformFinalBlock(datas, blockStart, dataLen - blockStart);
                    }
                    blockStart += blockSize;
                }

                // SHA512 gives 64 bytes, which is 128 hex characters.
                for (int i = 0, n = _sha.Hash.Length; i < n; i++)
                {
                    s.AppendFormat("{0:X2}", _sha.Hash[i]);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (_sha != null)
                {
                    _sha.Dispose();
                }
            }

            return s.ToString();
        }

        /// <summary>
        /// SHA256 署名ハッシュを指定したファイル内容から返す
        /// </summary>
        /// <param name="path">調査するファイル</param>
        /// <returns>ハッシュ値</returns>
        internal static byte[] GetBytesSHA256(string path)
        {
            // An empty array rather than null is returned for an empty file; a non-empty file
            // yields the 32-byte digest.
            byte[] result = new byte[] { };
            SHA256 _sha = null;

            try
            {
                byte[] datas = System.IO.File.ReadAllBytes(path);
                if (datas.Length == 0)
                {
                    return result;
                }

                _sha = SHA256.Create();

                const int blockSize = 1024;

                int blockStart = 0;
                int dataLen = datas.Length;
                while (blockStart < dataLen)
                {
                    if (blockStart + blockSize < dataLen)
                    {
                        _sha.TransformBlock(datas, blockStart, blockSize, null, 0);
                    }
                    else
                    {
                        _sha.TransformFinalBlock(datas, blockStart, dataLen - blockStart);
                    }
                    blockStart += blockSize;
                }

                // Hash is read here, after TransformFinalBlock and before the algorithm is
                // disposed in finally.
                result = _sha.Hash;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (_sha != null)
                {
                    _sha.Dispose();
                }
            }

            return result;
        }
    }
}

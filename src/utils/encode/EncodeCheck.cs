/*
 * Works out a text Encoding for a file or a byte array. TypeEncoder returns a fixed encoding for
 * an explicit EncodingTypes value; otherwise it reads the file and hands its bytes to Check. Check
 * looks for a byte order mark first. Without one, CheckEncoding runs six scorers over the whole
 * array, each walking the bytes by one encoding's rules and adding points for each byte or byte
 * group it accepts; most of them return 0 as soon as a sequence breaks their rules. The highest
 * acceptable score picks the name passed to Encoding.GetEncoding, and Codes carries each name and
 * score pair.
 */
namespace ixmeren.utils.encode
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    internal static class EncodeManaged
    {
        /// <summary>
        /// The path is only read when type is not one of the six explicit encodings; for those, a
        /// fixed Encoding is returned without touching the file.
        /// </summary>
        internal static Encoding TypeEncoder(string path, EncodingTypes type)
        {
            if (type == EncodingTypes.Sjis)
            {
                return Encoding.GetEncoding("Shift_JIS");
            }
            else if (type == EncodingTypes.Jis)
            {
                return Encoding.GetEncoding("iso-2022-jp");
            }
            else if (type == EncodingTypes.Euc)
            {
                return Encoding.GetEncoding("euc-jp");
            }
            else if (type == EncodingTypes.Utf16Le)
            {
                return Encoding.Unicode;
            }
            else if (type == EncodingTypes.Utf16Be)
            {
                return Encoding.BigEndianUnicode;
            }
            else if (type == EncodingTypes.Utf8)
            {
                return Encoding.UTF8;
            }
            // Null, Auto and any value not listed above fall back to detection from the file's
            // bytes.
            return Check(path);
        }

        /// <summary>
        /// Reads the entire file into memory with File.ReadAllBytes, and any I/O exception, such as
        /// a missing file, reaches the caller.
        /// </summary>
        internal static Encoding Check(string path)
        {
            Encoding encode;
            try
            {
                byte[] bytes = File.ReadAllBytes(path);
                encode = Check(bytes);
            }
            catch (Exception e)
            {
                throw e;
            }

            return encode;
        }

        /// <summary>
        /// Same detection, using the FileInfo's FullName as the path.
        /// </summary>
        internal static Encoding Check(FileInfo fi)
        {
            return Check(fi.FullName);
        }

        /// <summary>
        /// A byte order mark always takes priority over scoring, so an array that starts with one
        /// is never scored. The result can be null only when scoring finds no acceptable candidate.
        /// </summary>
        internal static Encoding Check(byte[] bytes)
        {
            Encoding encode = null;

            //BOMチェック
            encode = CheckByteOrderMark(bytes);

            if (encode == null)
            {
                //BOMがなかった場合の独自チェック
                encode = CheckEncoding(bytes);
            }

            return encode;
        }

        /// <summary>   
        /// BOMマークをチェックして、BOMがあれば、対応するEncodingを返す   
        /// </summary>   
        /// <param name="bs">調べるByte配列</param>   
        /// <returns>該当するEncoding、該当しなければnull</returns>   
        private static Encoding CheckByteOrderMark(byte[] bs)
        {
            Encoding encode = null;

            // Order matters here: the UTF-32 little-endian mark starts with the same two bytes as
            // the UTF-16 little-endian one. It must be tested first, or such files would be read
            // as UTF-16.
            if (bs.Length >= 4 && bs[0] == 255 && bs[1] == 254 && bs[2] == 0 && bs[3] == 0)
            {
                encode = Encoding.UTF32;
            }
            else if (bs.Length >= 4 && bs[0] == 0 && bs[1] == 0 && bs[2] == 254 && bs[3] == 255)
            {
                // The two true arguments select big-endian byte order and emission of a byte order
                // mark.
                encode = new UTF32Encoding(true, true);
            }
            else if (bs.Length >= 3 && bs[0] == 239 && bs[1] == 187 && bs[2] == 191)
            {
                encode = Encoding.UTF8;
            }
            else if (bs.Length >= 2 && bs[0] == 255 && bs[1] == 254)
            {
                encode = Encoding.Unicode;
            }
            else if (bs.Length >= 2 && bs[0] == 254 && bs[1] == 255)
            {
                encode = Encoding.BigEndianUnicode;
            }

            // Arrays shorter than two bytes, or with no recognised mark, return null so that Check
            // falls through to scoring.
            return encode;
        }

        /// <summary>
        /// 文字コードを調べる
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>
        /// Encoding
        /// </returns>
        private static Encoding CheckEncoding(byte[] bytes)
        {
            Encoding encode = null;

            int scoreJIS = ScoreJIS(bytes);
            int scoreShiftJIS = ScoreShiftJIS(bytes);
            int scoreEUC = ScoreEUC(bytes);
            int scoreUTF8 = ScoreUTF8(bytes);
            int scoreUTF16LE = ScoreUTF16LE(bytes);
            int scoreUTF16BE = ScoreUTF16BE(bytes);

            // Example: 0xE3 0x81 0x82 scores 3 for UTF-8. Shift_JIS, EUC-JP and JIS reject it at a
            // high byte, and both UTF-16 scorers reject the odd final byte, so the sum is 3 and
            // utf-8 is chosen below.
            int sum =
                scoreJIS + scoreShiftJIS + scoreEUC + scoreUTF8 + scoreUTF16LE + scoreUTF16BE;

            // A zero total means every scorer rejected the input. An empty array also lands here,
            // since every scoring loop is skipped, and Encoding.Default is returned.
            if (sum == 0)
            {
                encode = Encoding.Default;
            }
            else
            {
                // Picks the highest score no greater than the byte count. On a tie
                // OrderByDescending keeps list order, so an all-ASCII file where JIS, UTF-8,
                // Shift_JIS and EUC all score the full length resolves to iso-2022-jp, and UTF-8
                // whose bytes also pair up as Shift_JIS stays UTF-8.
                foreach (Codes code in new Codes[] {
                                           new Codes("iso-2022-jp", scoreJIS),
                                           new Codes("utf-8", scoreUTF8),
                                           new Codes("shift_jis", scoreShiftJIS),
                                           new Codes("EUC-JP", scoreEUC),
                                           new Codes("utf-16", scoreUTF16LE),
                                           new Codes("utf-16BE", scoreUTF16BE)
                                       }.Where(n => 0 < n.Value && n.Value <= bytes.Length)
                                        .OrderByDescending(n => n.Value).Take(1))
                {
                    // Take(1) means this runs at most once; if no score passes the filter, encode
                    // stays null.
                    encode = Encoding.GetEncoding(code.Name);
                }
            }

            return encode;
        }

        #region CheckEncoding

        /// <summary>
        /// ISO-2022-JPである可能性を調べる
        /// <br/>Escapeシーケンスで判定する
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>
        /// int
        /// </returns>
        private static int ScoreJIS(byte[] bytes)
        {
            // An escape sequence found before the first byte above 0x7F gives the full length, the
            // top score CheckEncoding accepts. Since JIS is listed first, it also wins any tie.
            bool escaped = IsEscapeJIS(bytes);
            if (escaped)
            {
                return bytes.Length;
            }

            // Without an escape, every byte from 0x80 upward ends in the return 0 below, so only
            // 7-bit input scores above zero here. Pure 7-bit text scores exactly its length.
            int score = 0;
            for (int i = 0, length = bytes.Length; i < length; i++)
            {
                byte b = bytes[i];

                if (0x00 <= b && b <= 0x1F || b == 0x7F)
                {
                    score++;
                }
                else if (0x20 <= b && b <= 0x7E)
                {
                    score++;
                }
                else
                {
                    if (i + 1 < length)
                    {
                        byte b1 = bytes[i + 1];
                        if (0x21 <= b && b <= 0x7E && 0x21 <= b1 && b1 <= 0x7E)
                        {
                            score += 2;
                            i++;
                            continue;
                        }
                    }
                    if (0x21 <= b && b <= 0x5F)
                    {
                        score++;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            return score;
        }

        /// <summary>
        /// Escapeシーケンスの出現する条件は、以下のケースが想定される。
        /// (1) ESC(B ：［G0]英字１バイト     (ASCII)
        /// (2) ESC$@ ： [G0]漢字２バイト     (旧JIS)
        /// (3) ESC$B ： [G0]漢字２バイト     (新JIS)
        /// (4) ESC(J ： [G0]英字１バイト     (JIS‐Roma)
        /// (5) ESC(I ： [G1]カタカナ１バイト (JIS‐Kana)
        /// (6) ESC$(D： [G0]外字２バイト     (JISX0212－1990)
        ///
        /// 上記の内ISO-2022-JPで使われるのは、(1),(3),(5)のシーケンスのみです。
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static bool IsEscapeJIS(byte[] bytes)
        {
            // Scans left to right and stops at the first byte above 0x7F, so an escape sequence
            // that appears only after such a byte is not found.
            for (int i = 0, length = bytes.Length; i < length; i++)
            {
                byte b1 = bytes[i];
                // Bytes past the end read as 0, which never equals any sequence byte. The length
                // guards below also keep a sequence from being matched across the end of the
                // array.
                byte b2 = i + 1 < length ? bytes[i + 1] : (byte)0;
                byte b3 = i + 2 < length ? bytes[i + 2] : (byte)0;
                byte b4 = i + 3 < length ? bytes[i + 3] : (byte)0;
                byte b5 = i + 4 < length ? bytes[i + 4] : (byte)0;
                byte b6 = i + 5 < length ? bytes[i + 5] : (byte)0;

                if (b1 > 0x7F) return false;

                // The longest pattern needs six bytes, and each test checks that its own last byte
                // lies inside the array.
                if (i + 5 < length && b1 == 0x1B && b2 == 0x26 && b3 == 0x40 &&
                    b4 == 0x1B && b5 == 0x24 && b6 == 0x42)//[ESC]&[@][ESC]$[B]
                {
                    return true;
                }

                if (i + 3 < length && b1 == 0x1B && b2 == 0x24 && b3 == 0x28 && b4 == 0x44)//[ESC]$[(][D]
                {
                    return true;
                }

                if (i + 2 < length)
                {
                    if (b1 == 0x1B && b2 == 0x28 && b3 == 0x42 ||//[ESC](B
                        b1 == 0x1B && b2 == 0x28 && b3 == 0x4A ||//[ESC](J
                        b1 == 0x1B && b2 == 0x28 && b3 == 0x49 ||//[ESC](I
                        b1 == 0x1B && b2 == 0x24 && b3 == 0x40 ||//[ESC]$[@]
                        b1 == 0x1B && b2 == 0x24 && b3 == 0x42)//[ESC]$[B]
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Shift-JISである可能性を調べる
        /// <br/>首尾一貫で判定する
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>
        /// int
        /// </returns>
        private static int ScoreShiftJIS(byte[] bytes)
        {
            // Bytes 0x00 to 0x7F score 1 each. A lead byte in 0x81-0x9F or 0xE0-0xFC, followed by
            // a trail byte in 0x40-0x7E or 0x80-0xFC, scores 2 as a pair. A lone byte in 0xA1-0xDF
            // scores 1, and anything else rejects the array with 0. Example: 0x82 0xA0 matches the
            // second pair branch and adds 2.
            int score = 0;
            for (int i = 0, length = bytes.Length; i < length; i++)
            {

                byte b = bytes[i];
                byte b1 = i + 1 < length ? bytes[i + 1] : (byte)0;

                if (0x00 <= b && b <= 0x1F || b == 0x7F)
                {
                    score++;
                }
                else if (0x20 <= b && b <= 0x7E)
                {
                    score++;
                }
                else
                {
                    // Pairs need a following byte, so a lead byte at the very end falls through to
                    // the single-byte test and gives 0, because no lead byte lies in 0xA1-0xDF.
                    if (i + 1 < length)
                    {
                        if (0x81 <= b && b <= 0x9F && 0x40 <= b1 && b1 <= 0x7E)
                        {
                            score += 2;
                            i++;
                            continue;
                        }
                        else if (0x81 <= b && b <= 0x9F && 0x80 <= b1 && b1 <= 0xFC)
                        {
                            score += 2;
                            i++;
                            continue;
                        }
                        else if (0xE0 <= b && b <= 0xFC && 0x40 <= b1 && b1 <= 0x7E)
                        {
                            score += 2;
                            i++;
                            continue;
                        }
                        else if (0xE0 <= b && b <= 0xFC && 0x80 <= b1 && b1 <= 0xFC)
                        {
                            score += 2;
                            i++;
                            continue;
                        }
                    }
                    // Reached by bytes that start no pair: 0x80, 0xA0, 0xFD-0xFF, or a lead byte
                    // whose next byte is outside both trail ranges. Only 0xA1-0xDF survive.
                    if ((0xA1 <= b && b <= 0xDF))
                    {
                        score++;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            return score;
        }

        /// <summary>
        /// EUC-JPである可能性を調べる
        /// <br/>首尾一貫で判定する
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>
        /// int
        /// </returns>
        private static int ScoreEUC(byte[] bytes)
        {
            // Bytes 0x00 to 0x7F score 1. 0x8F followed by two bytes in 0xA1-0xFE scores 3. Two
            // bytes both in 0xA1-0xFE score 2, and 0x8E followed by a byte in 0xA1-0xDF scores 2.
            // Anything else returns 0. Example: 0xA4 0xA2 is a two-byte group and adds 2.
            int score = 0;
            for (int i = 0, length = bytes.Length; i < length; i++)
            {
                byte b = bytes[i];
                byte b1 = i + 1 < length ? bytes[i + 1] : (byte)0;
                byte b2 = i + 2 < length ? bytes[i + 2] : (byte)0;

                if (0x00 <= b && b <= 0x1F || b == 0x7F)
                {
                    score++;
                }
                else if (0x20 <= b && b <= 0x7E)
                {
                    score++;
                }
                else if (i + 2 < length && b == 0x8F && 0xA1 <= b1 && b1 <= 0xFE && 0xA1 <= b2 && b2 <= 0xFE)
                {
                    score += 3;
                    // i += 2, plus the loop increment, moves past all three bytes of the group.
                    i += 2;
                }
                else
                {
                    // Both two-byte forms need a following byte, so a lone high byte at the end of
                    // the array returns 0.
                    if (i + 1 < length && 0xA1 <= b && b <= 0xFE && 0xA1 <= b1 && b1 <= 0xFE)
                    {
                        score += 2;
                        i++;
                    }
                    else if (i + 1 < length && b == 0x8E && 0xA1 <= b1 && b1 <= 0xDF)
                    {
                        score += 2;
                        i++;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            return score;
        }

        /// <summary>
        /// UTF-8である可能性を調べる
        /// <br/>首尾一貫で判定する
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>
        /// int
        /// </returns>
        private static int ScoreUTF8(byte[] bytes)
        {
            // Each well-formed sequence scores its own byte count. A lead in 0xC2-0xDF takes one
            // continuation byte, 0xE0-0xEF two, 0xF0-0xF7 three, 0xF8-0xFB four and 0xFC-0xFD
            // five, and every continuation byte must lie in 0x80-0xBF. Example: 0xE3 0x81 0x82 is
            // a three-byte sequence and scores 3.
            int score = 0;
            for (int i = 0, length = bytes.Length; i < length; i++)
            {
                byte b = bytes[i];
                byte b1 = i + 1 < length ? bytes[i + 1] : (byte)0;
                byte b2 = i + 2 < length ? bytes[i + 2] : (byte)0;
                byte b3 = i + 3 < length ? bytes[i + 3] : (byte)0;
                byte b4 = i + 4 < length ? bytes[i + 4] : (byte)0;
                byte b5 = i + 5 < length ? bytes[i + 5] : (byte)0;

                if (0x00 <= b && b <= 0x1F || b == 0x7F)
                {
                    score++;
                }
                else if (0x20 <= b && b <= 0x7E)
                {
                    score++;
                }
                else if (i + 5 < length &&
                    0xFC <= b && b <= 0xFD &&
                    0x80 <= b1 && b1 <= 0xBF &&
                    0x80 <= b2 && b2 <= 0xBF &&
                    0x80 <= b3 && b3 <= 0xBF &&
                    0x80 <= b4 && b4 <= 0xBF &&
                    0x80 <= b5 && b5 <= 0xBF)
                {
                    score += 6;
                    // i += 5, plus the loop increment, skips the whole six-byte sequence; the
                    // shorter branches skip their sequences the same way.
                    i += 5;
                }
                else if (i + 4 < length &&
                    0xF8 <= b && b <= 0xFB &&
                    0x80 <= b1 && b1 <= 0xBF &&
                    0x80 <= b2 && b2 <= 0xBF &&
                    0x80 <= b3 && b3 <= 0xBF &&
                    0x80 <= b4 && b4 <= 0xBF)
                {
                    score += 5;
                    i += 4;
                }
                else if (i + 3 < length &&
                    0xF0 <= b && b <= 0xF7 &&
                    0x80 <= b1 && b1 <= 0xBF &&
                    0x80 <= b2 && b2 <= 0xBF &&
                    0x80 <= b3 && b3 <= 0xBF)
                {
                    score += 4;
                    i += 3;
                }
                else if (i + 2 < length &&
                    0xE0 <= b && b <= 0xEF &&
                    0x80 <= b1 && b1 <= 0xBF &&
                    0x80 <= b2 && b2 <= 0xBF)
                {
                    score += 3;
                    i += 2;
                }
                else if (i + 1 < length &&
                    0xC2 <= b && b <= 0xDF &&
                    0x80 <= b1 && b1 <= 0xBF)
                {
                    score += 2;
                    i++;
                }
                else
                {
                    // Any of these rejects the whole array: a stray continuation byte, a lead of
                    // 0xC0, 0xC1, 0xFE or 0xFF, a bad continuation byte, or a sequence cut short
                    // by the end of the array.
                    return 0;
                }
            }
            return score;
        }

        /// <summary>
        /// UTF-16LEである可能性を調べる
        /// <br/>首尾一貫で判定する
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>
        /// int
        /// </returns>
        private static int ScoreUTF16LE(byte[] bytes)
        {
            // Reads the array as little-endian 16-bit units. A surrogate pair, with high byte
            // 0xD8-0xDB in the first unit and 0xDC-0xDF in the second, scores 2 for its four
            // bytes. Any other unit scores 2 when its low and high bytes fall in one of the listed
            // ranges, and 0 without rejecting the array when none match. The listed ranges do not
            // overlap, so a unit adds at most 2 and the total never exceeds the byte count.
            int score = 0;
            for (int i = 0, length = bytes.Length; i < length; i++)
            {
                byte b = bytes[i];
                byte b1 = i + 1 < length ? bytes[i + 1] : (byte)0;
                byte b2 = i + 2 < length ? bytes[i + 2] : (byte)0;
                byte b3 = i + 3 < length ? bytes[i + 3] : (byte)0;

                if (i + 3 < length && 0x00 <= b && b <= 0xFF && 0xD8 <= b1 && b1 <= 0xDB &&
                    0x00 <= b2 && b2 <= 0xFF && 0xDC <= b3 && b3 <= 0xDF)
                {
                    score += 2;
                    i += 3;
                }
                else if (i + 1 < length)
                {
                    // Example: 0x41 0x00 has low byte 0x41 and high byte 0x00, so it matches this
                    // first line and adds 2.
                    if (0x00 <= b && b <= 0x7F && b1 == 0x00) score += 2;
                    if (0x80 <= b && b <= 0xFF && b1 == 0x00) score += 2;
                    if (0x00 <= b && b <= 0x7F && b1 == 0x01) score += 2;
                    if (0x80 <= b && b <= 0xFF && b1 == 0x01) score += 2;
                    if (0x00 <= b && b <= 0x4F && b1 == 0x02) score += 2;
                    if (0x00 <= b && b <= 0x6F && b1 == 0x20) score += 2;
                    if (0x50 <= b && b <= 0x8F && b1 == 0x21) score += 2;
                    if (0x90 <= b && b <= 0xFF && b1 == 0x21) score += 2;
                    if (0x00 <= b && b <= 0xFF && b1 == 0x22) score += 2;
                    if (0x80 <= b && b <= 0xFF && b1 == 0x2E) score += 2;
                    if (0x00 <= b && b <= 0xFF && b1 == 0x2F) score += 2;
                    if (0x00 <= b && b <= 0x3F && b1 == 0x30) score += 2;
                    if (0x40 <= b && b <= 0x9F && b1 == 0x30) score += 2;
                    if (0xA0 <= b && b <= 0xFF && b1 == 0x30) score += 2;
                    if (0xF0 <= b && b <= 0xFF && b1 == 0x31) score += 2;
                    if (0x00 <= b && b <= 0xFF && 0x34 <= b1 && b1 <= 0x4C) score += 2;
                    if (0x00 <= b && b <= 0xBF && b1 == 0x4D) score += 2;
                    if (0x00 <= b && b <= 0xFF && 0x4E <= b1 && b1 <= 0x9F) score += 2;
                    // A high byte of 0xD8-0xDB here means a first surrogate half that the
                    // four-byte test above could not pair, and the whole array is rejected.
                    if (0x00 <= b && b <= 0xFF && 0xD8 <= b1 && b1 <= 0xDB) return 0;
                    // Together with the loop increment, this advances by one whole two-byte unit.
                    i++;
                }
                else
                {
                    // Reached only when a single byte is left at the end, so any odd-length array
                    // scores 0.
                    return 0;
                }
            }
            return score;
        }

        /// <summary>
        /// UTF-16BEである可能性を調べる
        /// <br/>首尾一貫で判定する
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>
        /// int
        /// </returns>
        private static int ScoreUTF16BE(byte[] bytes)
        {
            // Same scheme as ScoreUTF16LE with the byte roles swapped: the first byte of each unit
            // is the high byte. Example: 0x00 0x41 adds 2 on the first line. Odd lengths also
            // score 0 here.
            int score = 0;
            for (int i = 0, length = bytes.Length; i < length; i++)
            {
                byte b = bytes[i];
                byte b1 = i + 1 < length ? bytes[i + 1] : (byte)0;
                byte b2 = i + 2 < length ? bytes[i + 2] : (byte)0;
                byte b3 = i + 3 < length ? bytes[i + 3] : (byte)0;

                if (i + 3 < length && 0xD8 <= b && b <= 0xDB && 0x00 <= b1 && b1 <= 0xFF &&
                    0xDC <= b2 && b2 <= 0xDF && 0x00 <= b3 && b3 <= 0xFF)
                {
                    score += 2;
                    i += 3;
                }
                else if (i + 1 < length)
                {
                    if (b == 0x00 && 0x00 <= b1 && b1 <= 0x7F) score += 2;
                    if (b == 0x00 && 0x80 <= b1 && b1 <= 0xFF) score += 2;
                    if (b == 0x01 && 0x00 <= b1 && b1 <= 0x7F) score += 2;
                    if (b == 0x01 && 0x80 <= b1 && b1 <= 0xFF) score += 2;
                    if (b == 0x02 && 0x00 <= b1 && b1 <= 0x4F) score += 2;
                    if (b == 0x20 && 0x00 <= b1 && b1 <= 0x6F) score += 2;
                    if (b == 0x21 && 0x50 <= b1 && b1 <= 0x8F) score += 2;
                    if (b == 0x21 && 0x90 <= b1 && b1 <= 0xFF) score += 2;
                    if (b == 0x22 && 0x00 <= b1 && b1 <= 0xFF) score += 2;
                    if (b == 0x2E && 0x80 <= b1 && b1 <= 0xFF) score += 2;
                    if (b == 0x2F && 0x00 <= b1 && b1 <= 0xFF) score += 2;
                    if (b == 0x30 && 0x00 <= b1 && b1 <= 0x3F) score += 2;
                    if (b == 0x30 && 0x40 <= b1 && b1 <= 0x9F) score += 2;
                    if (b == 0x30 && 0xA0 <= b1 && b1 <= 0xFF) score += 2;
                    if (b == 0x31 && 0xF0 <= b1 && b1 <= 0xFF) score += 2;
                    if (0x34 <= b && b <= 0x4C && 0x00 <= b1 && b1 <= 0xFF) score += 2;
                    if (b == 0x4D && 0x00 <= b1 && b1 <= 0xBF) score += 2;
                    if (0x4E <= b && b <= 0x9F && 0x00 <= b1 && b1 <= 0xFF) score += 2;
                    // An unpaired first surrogate half rejects the array, as in the little-endian
                    // scorer.
                    if (0xD8 <= b && b <= 0xDB && 0x00 <= b1 && b1 <= 0xFF) return 0;
                    i++;
                }
                else
                {
                    return 0;
                }
            }
            return score;
        }

        #endregion
    }

    #region CheckEncoding Subclass

    /// <summary>
    /// 文字コードクラス
    /// </summary>
    internal class Codes
    {
        /// <summary>
        /// Encoding name handed to Encoding.GetEncoding if this candidate ranks first.
        /// </summary>
        internal string Name;
        /// <summary>
        /// Score from one of the scorers; CheckEncoding keeps only candidates above 0 and no larger
        /// than the byte count.
        /// </summary>
        internal int Value;

        internal Codes(string n, int v)
        {
            Name = n;
            Value = v;
        }
    }
    #endregion
}

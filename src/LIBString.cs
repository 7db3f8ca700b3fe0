/*
 * Static helpers for Japanese text: substring and trim routines that return an empty string on bad
 * input, version and date formatting, byte comparison, text-encoding detection, full/half-width
 * conversion, wildcard matching, URL percent-decoding, and conversion between flag arrays and
 * number lists like "1,3-5". File and stream detection reads a buffer and passes it to
 * GetTextEncoding(byte[]), which tries BOMs, ISO-2022-JP escapes and pure ASCII, then scores
 * Shift_JIS, EUC-JP and UTF-8 with the private Is checks. The URL decoders turn text into bytes
 * with URLDecodeStringToByte, then decode with a detected or fixed encoding. No fields are kept.
 */
using System;
using Microsoft.VisualBasic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading;
using nsSELTALIAMath;

namespace nsValleTec
{
    /// <summary>
	/// 文字列に関するクラス
	/// </summary>
    public class LIBString
    {
        /// <summary>
        /// Shift_JIS,EUC-JP,ISO-2022-JPなどのコードページを使えるように登録する
        /// </summary>
        static LIBString()
        {
            // On .NET Core, Encoding.GetEncoding cannot find code pages such as shift-jis, euc-jp
            // or iso-2022-jp until this provider is registered. The static constructor runs before
            // the first use of any member, so every GetEncoding call in this class can rely on it.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary> 
        /// 前後の半角・全角の空白,タブ,改行,リターンをトリムする
        /// </summary>
        /// <param name="szString">文字列</param>
        /// <returns></returns>
        public static string Trim(string szString)
        {
            string str = "";
            try
            {
                // Only the half-width space, the ideographic space U+3000, LF, CR and tab are
                // removed, and only at the two ends; inner ones stay. A null argument throws
                // inside the try, so the result is then an empty string.
                str = szString.Trim(" \u3000\n\r\t".ToCharArray());
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary> 
        /// 文字列を左から指定されたバイト数分切り出す
        /// </summary>
        /// <param name="szString">文字列</param>
        /// <param name="iLength">バイト数</param>
        /// <returns></returns>
        public static string Left(string szString, int iLength)
        {
            string str = "";
            try
            {
                // All positions and lengths in Left, Right and Mid count string characters (UTF-16
                // units), not encoded bytes. A length beyond the string is cut down, so
                // Left("abc", 10) gives "abc"; zero or negative lengths give "" because Mid needs
                // a positive length.
                if (iLength >= szString.Length)
                {
                    iLength = szString.Length;
                }
                str = LIBString.Mid(szString, 0, iLength);
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary> 
        /// 文字列を右から指定されたバイト数分切り出す
        /// </summary>
        /// <param name="szString">文字列</param>
        /// <param name="iLength">バイト数</param>
        /// <returns></returns>
        public static string Right(string szString, int iLength)
        {
            string str = "";
            int iStart = 0;
            try
            {
                // A request for at least the whole length returns the whole string. Otherwise the
                // start is counted back from the end: Right("abcdef", 2) sets iStart to 6 - 2 = 4
                // and Mid returns "ef". A negative length makes Mid return "".
                if (iLength >= szString.Length)
                {
                    iStart = 0;
                    iLength = szString.Length;
                }
                else
                {
                    iStart = szString.Length - iLength;
                }
                str = LIBString.Mid(szString, iStart, iLength);
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary> 
        /// 文字列を指定バイト文切り出す
        /// </summary>
        /// <param name="szString">文字列</param>
        /// <param name="iStart">バイト位置</param>
        /// <returns></returns>
        public static string Mid(string szString, int iStart)
        {
            string str = "";
            int iLength = 0;
            try
            {
                // Takes everything from iStart to the end by computing the remaining length:
                // Mid("abcdef", 2) uses length 6 - 2 = 4 and gives "cdef". An empty string, a
                // negative start, a start at the end (length 0) or past it (negative length) all
                // give "".
                if (iStart >= 0 && szString.Length > 0)
                {
                    iLength = szString.Length - iStart;
                    if (iLength >= 0)
                    {
                        str = LIBString.Mid(szString, iStart, iLength);
                    }

                }
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary> 
        /// 文字列内の指定位置から、指定されたバイト数分切り出す
        /// </summary>
        /// <param name="szString">文字列</param>
        /// <param name="iStart">バイト位置</param>
        /// <param name="iLength">バイト数 </param>
        /// <returns></returns>
        public static string Mid(string szString, int iStart, int iLength)
        {
            string str = "";
            try
            {
                // Both a non-negative start and a positive length are required; otherwise the
                // result stays "".
                if (iStart >= 0 && iLength > 0)
                {
                    // The length is cut down to the whole string length, not to what remains after
                    // iStart. Mid("abcdef", 2, 3) gives "cde" and a length of 10 becomes 6, but
                    // Mid("abcdef", 4, 5) makes Substring throw and the catch returns "".
                    if (iLength >= szString.Length)
                    {
                        iLength = szString.Length;
                    }

                    str = szString.Substring(iStart, iLength);
                }
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary> 
        /// バージョン文字を分割する
        /// </summary>
        /// <param name="szVersion">バージョン文字</param>
        /// <param name="szMajor">メジャーバージョン番号</param>
        /// <param name="szMinor">マイナーバージョン番号</param>
        /// <param name="szBuild">ビルドバージョン番号</param>
        /// <param name="szRevision">リビジョン番号</param>
        /// <returns></returns>
        public static bool DivVersion(string szVersion, ref string szMajor, ref string szMinor, ref string szBuild, ref string szRevision)
        {
            // Splits on "." into at most four parts; all four outputs are cleared first, so any
            // part not reached stays "". The result is true unless an exception occurs, as with a
            // null szVersion, which gives false.
            bool bln = false;
            int iPosition1 = 0;
            int iPosition2 = 0;
            int iLength = 0;
            bool blEnd = false;

            szMajor = "";
            szMinor = "";
            szBuild = "";
            szRevision = "";
            try
            {
                // iPosition1 holds the index of the last dot consumed; -1 means none has been
                // found yet. Each stage searches from just after it.
                iPosition1 = -1;
                if (szVersion.Length < 1)
                {
                    blEnd = true;
                }
                if (blEnd == false)
                {
                    iPosition2 = szVersion.IndexOf(".", 0);
                    if (iPosition2 >= 0)
                    {
                        iLength = iPosition2;
                        szMajor = LIBString.Left(szVersion, iLength);
                        iPosition1 = iPosition2;
                    }
                    else
                    {
                        blEnd = true;
                        // With no dot at all, the whole text is the major part and the other three
                        // stay "".
                        szMajor = szVersion;
                    }
                }
                if (blEnd == false)
                {
                    iPosition2 = szVersion.IndexOf(".", iPosition1 + 1);
                    if (iPosition2 >= 0)
                    {
                        // Length of the text between the previous dot and this one. For "1..3" it
                        // is 0, and Mid returns "" for a zero length, so the minor part is empty
                        // and the build is "3".
                        iLength = iPosition2 - iPosition1 - 1;
                        szMinor = LIBString.Mid(szVersion, iPosition1 + 1, iLength);
                        iPosition1 = iPosition2;
                    }
                    else
                    {
                        blEnd = true;
                        // No further dot: the rest after the last dot becomes this part and
                        // parsing stops, so "1.2" gives minor "2" with build and revision left "".
                        szMinor = LIBString.Mid(szVersion, iPosition1 + 1);
                    }
                }
                if (blEnd == false)
                {
                    iPosition2 = szVersion.IndexOf(".", iPosition1 + 1);
                    if (iPosition2 >= 0)
                    {
                        iLength = iPosition2 - iPosition1 - 1;
                        szBuild = LIBString.Mid(szVersion, iPosition1 + 1, iLength);
                        iPosition1 = iPosition2;
                    }
                    else
                    {
                        blEnd = true;
                        szBuild = LIBString.Mid(szVersion, iPosition1 + 1);
                    }
                }
                if (blEnd == false && iPosition1 >= 0)
                {
                    // The revision takes all text after the third dot, including any further dots:
                    // "1.2.3.4.5" gives revision "4.5".
                    szRevision = LIBString.Mid(szVersion, iPosition1 + 1);
                }
                // Reached for any input that did not throw, including an empty string, which
                // leaves all four parts "" and still returns true.
                bln = true;
            }
            catch
            {
                bln = false;
            }
            return bln;
        }

        /// <summary> 
        /// DateTime型の時間 を yyyy/MM/dd HH:mm:ss 形式の文字列に変換
        /// </summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public static string DateTimeToString1(System.DateTime dtData)
        {
            // In .NET custom formats "/" and ":" stand for the current culture's date and time
            // separators, so the output uses those characters. HH is the 24-hour clock and all
            // fields except the year are two digits.
            return dtData.ToString("yyyy/MM/dd HH:mm:ss");
        }

        /// <summary> 
        /// DateTime型の時間 を yyyy.MM.dd HH:mm:ss 形式の文字列に変換
        /// </summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public static string DateTimeToString2(System.DateTime dtData)
        {
            // Here the dots are literal characters; ":" is still the culture's time separator.
            return dtData.ToString("yyyy.MM.dd HH:mm:ss");
        }

        /// <summary> 
        /// DateTime型の時間 を yyyy年mm月dd日hh時mm分ss秒 形式の文字列に変換
        /// </summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public static string DateTimeToString3(System.DateTime dtData)
        {
            // The Japanese unit characters are written literally between zero-padded fields; HH
            // gives the 24-hour clock.
            return dtData.ToString("yyyy年MM月dd日HH時mm分ss秒");
        }

        /// <summary>
        /// 時間間隔をわかりやすい文字列に変換する
        /// </summary>
        /// <param name="tsData"></param>
        /// <returns></returns>
        public static string TimeSpanToString1(System.TimeSpan tsData)
        {
            // Builds the text from the largest non-zero unit down. Leading zero units are left
            // out, but once any unit has been written (blFlag), later zero units appear as "00".
            // Milliseconds are ignored.
            string szData = "";
            bool blFlag = false;

            // Days are written without padding. Example: 1 day and 5 minutes gives "1日00時間05分00秒",
            // while 30 seconds alone gives "30秒". A zero span gives "", and so does a negative
            // one, since all of its components are zero or negative.
            if (tsData.Days > 0)
            {
                szData = szData + System.Convert.ToString(tsData.Days) + "日";
                blFlag = true;
            }
            if (tsData.Hours > 0)
            {
                szData = szData + tsData.Hours.ToString("00") + "時間";
                blFlag = true;
            }
            else
            { //上位の単位がある場合は00で埋める
                if (blFlag == true)
                {
                    szData = szData + "00時間";
                }
            }
            if (tsData.Minutes > 0)
            {
                szData = szData + tsData.Minutes.ToString("00") + "分";
                blFlag = true;
            }
            else
            {
                if (blFlag == true)
                {
                    szData = szData + "00分";
                }
            }
            if (tsData.Seconds > 0)
            {
                szData = szData + tsData.Seconds.ToString("00") + "秒";
                blFlag = true;
            }
            else
            {
                if (blFlag == true)
                {
                    szData = szData + "00秒";
                }
            }

            return szData;
        }

        /// <summary>
        /// バイト配列の中身を文字列に変換する
        /// </summary>
        /// <param name="abyData"></param>
        /// <param name="iLength"></param>
        /// <returns></returns>
        public static string ConvertByteToString(byte[] abyData, int iLength)
        {
            // Uses mode 1, so control bytes appear as "-".
            return ConvertByteToString(abyData, iLength, 1);
        }

        /// <summary>
        /// バイト配列の中身を文字列に変換する
        /// </summary>
        /// <param name="abyData">バイト配列</param>
        /// <param name="iLength">桁数</param>
        /// <param name="iControlCodeMode">制御コードの置換方法 0:置換しない　1:- で置換する　2:16進数で置換する</param>
        /// <returns>文字列</returns>
        public static string ConvertByteToString(byte[] abyData, int iLength, int iControlCodeMode)
        {
            string str = "";
            try
            {
                // The count is cut down to the array length; a null array throws inside the try
                // and yields "".
                if (abyData.Length < iLength) iLength = abyData.Length;

                if (iLength > 0)
                {
                    for (int i = 0; i < iLength; i++)
                    {
                        // Only bytes below 32 are treated as control codes; 127 and all higher
                        // bytes go through Chr. A mode other than 0, 1 or 2 drops control bytes
                        // just like mode 0.
                        if (abyData[i] < 32)    //制御コード
                        {
                            switch (iControlCodeMode)
                            {
                                case 0:
                                    //何もしない
                                    break;
                                case 1:
                                    str = str + "-";
                                    break;
                                case 2:
                                    // Mode 2 writes the byte as two upper-case hex digits, so a
                                    // line feed 0x0A becomes "[0x0A]".
                                    str = str + "[0x" + abyData[i].ToString("X2") + "]";
                                    break;
                            }
                        }
                        else
                        {
                            // Each byte is converted on its own with Strings.Chr; bytes 32 to 127
                            // give the same ASCII character, and multi-byte sequences are not
                            // combined into one character. If any conversion throws, the whole
                            // partial string is discarded and "" is returned.
                            str = str + Strings.Chr(abyData[i]);
                        }

                    }
                }
            }
            catch
            {
                str = "";
            }

            return str;
        }

        /// <summary> 
        /// バイト列の中身を比較して、一致しているか調べる
        /// </summary>
        /// <param name="abyData1"></param>
        /// <param name="szData2"></param>
        /// <param name="iStartIndex1"></param>
        /// <returns></returns>
        public static bool CompareBytes(byte[] abyData1, string szData2, int iStartIndex1, int iStartIndex2, int iLength)
        {
            // The text is compared as UTF-16 little-endian bytes, two per character, so both start
            // indexes and iLength count bytes of that form: "AB" becomes 41 00 42 00. An empty
            // szData2 returns true without comparing anything.
            bool bln = true;
            byte[] abyData2;
            if (szData2.Length > 0)
            {
                abyData2 = Encoding.Unicode.GetBytes(szData2);
                bln = CompareBytes(abyData1, abyData2, iStartIndex1, iStartIndex2, iLength);
            }
            return bln;
        }

        /// <summary> 
        /// バイト列の中身を比較して、一致しているか調べる
        /// </summary>
        /// <param name="abyData1"></param>
        /// <param name="szData2"></param>
        /// <param name="iStartIndex1"></param>
        /// <returns></returns>
        public static bool CompareBytesA(byte[] abyData1, string szData2, int iStartIndex1, int iStartIndex2, int iLength)
        {
            // Same as CompareBytes with a string, but one byte per character; characters outside
            // ASCII become '?' (0x3F) under the ASCII encoder's replacement fallback.
            bool bln = true;
            byte[] abyData2;
            if (szData2.Length > 0)
            {
                abyData2 = Encoding.ASCII.GetBytes(szData2);
                bln = CompareBytes(abyData1, abyData2, iStartIndex1, iStartIndex2, iLength);
            }
            return bln;
        }

        /// <summary> 
        /// バイト列の中身を比較して、一致しているか調べる
        /// </summary>
        /// <param name="abyData1"></param>
        /// <param name="abyData2"></param>
        /// <param name="iStartIndex1"></param>
        /// <returns>true:一致,false:不一致</returns>
        public static bool CompareBytes(byte[] abyData1, byte[] abyData2, int iStartIndex1, int iStartIndex2, int iLength)
        {
            bool bln = true;

            // A non-positive length or an empty array on either side means no match.
            if (iLength <= 0 || abyData1.Length == 0 || abyData2.Length == 0)
            {
                bln = false;
            }
            else
            {
                if (bln)
                {
                    // The compared span must fit inside each array: with a 4-byte array, start 2
                    // and length 2 reaches index 3 and passes, but length 3 would need index 4 and
                    // gives false.
                    if (abyData1.Length < iStartIndex1 || abyData1.Length < iStartIndex1 + iLength)
                    {
                        bln = false;
                    }
                }
                if (bln)
                {
                    if (abyData2.Length < iStartIndex2 || abyData2.Length < iStartIndex2 + iLength)
                    {
                        bln = false;
                    }
                }

                if (bln)
                {
                    int i;
                    // j and k walk the two arrays in step; the first differing byte ends the loop
                    // with false.
                    int j = iStartIndex1;
                    int k = iStartIndex2;
                    for (i = 0; i < iLength; i++)
                    {
                        if (abyData1[j] != abyData2[k])
                        {
                            bln = false;
                            break;
                        }
                        j = j + 1;
                        k = k + 1;
                    }
                }
            }
            return bln;
        }

        /// <summary> 
        /// 整数型を文字列型に変換
        /// </summary> 
        /// <remarks> 
        /// <para>引数のiDataが負の値だったら、マイナスの符号は表示される</para>
        /// <para>引数のiKetaが0以下だったら、空文字を返す</para>
        /// </remarks>
        public static string ToIntString(int iData, int iKeta)
        {
            // Right-aligns the number in a field of iKeta characters by prefixing iKeta spaces and
            // keeping the last iKeta characters. Example: 42 with width 5 gives "   42". A number
            // wider than the field loses its leading characters: 12345 with width 3 gives "345",
            // and -1234 with width 3 gives "234".
            string str = "";
            try
            {
                int i;
                string szSpace = "";
                for (i = 0; i < iKeta; i++)
                {
                    szSpace = szSpace + " ";
                }

                string s = szSpace + iData.ToString();
                // Width 0 takes a substring from the end and gives "". A negative width makes
                // Substring throw, and the catch returns "".
                str = s.Substring(s.Length - iKeta);
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary> 
        /// 数値型を文字列型に変換
        /// </summary> 
        /// <remarks> 
        /// <para>引数のiDataが負の値だったら、マイナスの符号は表示される</para>
        /// <para>引数のiKetaが0以下だったら、空文字を返す</para>
        /// <para>引数のdDataの整数型に切り捨てて処理する</para>
        /// </remarks>
        public static string ToIntString(double dData, int iKeta)
        {
            string str = "";
            try
            {
                // The value goes through LIBMath.HasuSyori with mode enmChangeInt, is cast to int,
                // and is formatted by the int overload above; any exception gives "".
                str = LIBString.ToIntString((int)LIBMath.HasuSyori(dData, 0, LIBMath.EHASUSYORI.enmChangeInt), iKeta);
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary>
        /// ファイルのへんかんに使用するエンコードを取得する
        /// </summary>
        /// <param name="szFullPath"></param>
        /// <param name="iSize"></param>
        /// <returns></returns>
        public static Encoding GetTextEncoding(string szFullPath, int iSize)
        {
            // Returns null when the file does not exist (File.Exists is also false for a null or
            // empty path) or when opening or reading throws.
            Encoding objEnc = null;
            FileStream fs = null;
            try
            {
                if (System.IO.File.Exists(szFullPath))
                {
                    // Read access alone, shared with other readers and writers, so a read-only file
                    // or one another process holds open can still be read.
                    using (fs = new FileStream(szFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // iSize is passed on unchanged; the stream overload applies the limits.
                        objEnc = GetTextEncoding(fs, iSize);
                    }
                }
            }
            catch
            {
            }
            return objEnc;
        }

        /// <summary>
        /// ファイルのへんかんに使用するエンコードを取得する
        /// </summary>
        /// <param name="fsFile"></param>
        /// <param name="iSize"></param>
        /// <returns></returns>
        public static Encoding GetTextEncoding(FileStream fsFile, int iSize)
        {

            // Returns null when the stream is null, nothing could be read or an exception occurs.
            Encoding enc = null;
            byte[] abyBuffer = new byte[iSize];
            Encoding encGuess = null;

            try
            {
                //'テキストファイルの文字コードを取得
                if (fsFile != null)
                {
                    // The sample size is held between 2 and 20000 bytes, and values below 2 mean
                    // the maximum: 500 stays 500, 0 becomes 20000 and 50000 becomes 20000.
                    if (iSize < 2)
                    {
                        iSize = 20000;
                    }
                    if (iSize > 20000)
                    {
                        iSize = 20000;
                    }

                    //'テキストファイルの文字コードを取得
                    abyBuffer = new byte[iSize];
                    // A single Read from the stream's current position; the position moves past
                    // the bytes read and is not restored. If fewer bytes arrive than asked for,
                    // the rest of the buffer stays zero, and every detection check treats zero
                    // bytes as ASCII.
                    if (fsFile.Read(abyBuffer, 0, iSize) > 0)
                    {
                        encGuess = LIBString.GetTextEncoding(abyBuffer);
                        if (encGuess == null)
                        {
                            // When detection gives no answer, the current thread culture decides:
                            // Shift_JIS for ja-JP and UTF-8 for any other culture.
                            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == "ja-JP")
                            {
                                encGuess = System.Text.Encoding.GetEncoding("shift-jis");
                            }
                            else
                            {
                                encGuess = System.Text.Encoding.GetEncoding("utf-8");
                            }
                        }
                        enc = encGuess;
                    }
                }
            }
            catch
            {
            }

            return enc;
        }

        /// <summary>
        /// 文字列のエンコードを取得する
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static string GetCodeString(string szString)
        {
            // Latin-1 turns each character up to U+00FF into one byte of the same value, so a
            // string that carries raw bytes is judged on those bytes; higher characters become
            // '?'.
            return GetCodeString(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(szString));
        }

        /// <summary>
        /// バイト配列の文字コード名を取得する
        /// </summary>
        /// <param name="byts"></param>
        /// <returns></returns>
        public static string GetCodeString(byte[] byts)
        {
            // Returns an encoding name, or "" when no decision is reached. The phases run in
            // order, and each later phase runs only while blJudge is still true: control bytes,
            // then ISO-2022-JP escapes, then Shift_JIS, EUC-JP and UTF-8 scoring.
            string strResult = "";
            bool blJudge = true;
            int i;
            int iSize = byts.Length;
            int iControlCodeCount = 0;
            int iNullCount = 0;
            int iSJISCount = 0;
            int iEUCCount = 0;
            int iUTF8Count = 0;

            //制御コードと'u0000'をカウント
            for (i = 0; i < iSize; i++)
            {
                // Bytes 0x00 to 0x06, 0x7F and 0xFF count as control codes; tab, LF and CR do not.
                if (byts[i] <= 0x06 || byts[i] == 0x7F || byts[i] == 0xFF)
                {
                    iControlCodeCount = iControlCodeCount + 1;
                    // A zero byte counts toward UTF-16 only when it is neither the first nor the
                    // last byte and the byte before it is 0x7F or less. For "A\0B\0" the zero at
                    // index 1 counts, the last one does not, so the count is 1.
                    if ((iSize - 1 > i) && (byts[i] == 0x00) && (i > 0 && byts[i - 1] <= 0x7F))
                    {
                        iNullCount = iNullCount + 1;
                    }
                }
            }


            //制御コードがある場合はバイナリファイルか'utf-16'ファイルとみなす
            if (iControlCodeCount > 0)
            {
                //\u0000'がある場合は'utf-16'ファイルとみなす
                //16進ダンプなどのバイナリファイルの場合、上位1バイト目にしか'\u0000'がいないので
                //フラグを立てない
                if (iNullCount > 0)
                {
                    // Any control byte ends the judgement here: "utf-16" when such zeros were
                    // found, otherwise "" for data taken as binary.
                    strResult = "utf-16";
                    blJudge = false;
                }
                else
                {
                    strResult = "";
                    blJudge = false;
                }
            }


            //'JISコードで開業"ESC-("、"ESC-$"が含まれているときはJISコードとみなす
            //文章中に約物の記号などを使うと、そのバイトコードが、他のコードにあった
            //場合、そちらが優先される事があるので、先にチェックを行う
            if (blJudge)
            {
                // This loop does not stop at the first match: a later escape sequence overwrites
                // strResult. Because blJudge is then false, the Shift_JIS/EUC/UTF-8 counting is
                // skipped entirely.
                for (i = 0; i < iSize - 1; i++)
                {
                    byte byt = byts[i];//現在のバイト
                    byte byt2 = byts[i + 1];//次のバイト

                    if (byt == 0x1B)
                    {//Esc
                        // ESC followed by a byte of 0x80 or more is named "iso-8859-1" rather than
                        // ISO-2022-JP.
                        if (byt2 >= 128)
                        {
                            strResult = "iso-8859-1";
                            blJudge = false;
                        }
                        else if ((iSize - 2 > i) && (byt2 == 0x24) && (byts[i + 2] == 0x40))
                        {
                            //JIS X 0208― 1990 漢字          →ESC-$-@
                            strResult = "iso-2022-jp";
                            blJudge = false;
                        }
                        else if ((iSize - 2 > i) && (byt2 == 0x24) && (byts[i + 2] == 0x42))
                        {
                            //JIS X 0208― 1978 漢字          →ESC-$-B
                            strResult = "iso-2022-jp";
                            blJudge = false;
                        }
                        else if ((iSize - 5 > i) && (byt2 == 0x26) && (byts[i + 2] == 0x40) && (byts[i + 3] == 0x1B) && (byts[i + 4] == 0x24) && (byts[i + 5] == 0x42))
                        {
                            //JIS X 0208-1990 復活した漢字   →ESC-&-@-ESC-$-B
                            strResult = "iso-2022-jp";
                            blJudge = false;
                        }
                        else if ((iSize - 3 > i) && (byt2 == 0x24) && (byts[i + 2] == 0x28) && (byts[i + 3] == 0x44))
                        {
                            //JIS X 0212-1990 補助漢字       →ESC-$-(-D
                            strResult = "iso-2022-jp";
                            blJudge = false;
                        }
                        else if ((iSize - 2 > i) && (byt2 == 0x28) && (byts[i + 2] == 0x42 || byts[i + 2] == 0x4A))
                        {
                            //JIS X 0201-1976 左側文字の一部 →ESC-(-B, ESC-(-J
                            strResult = "iso-2022-jp";
                            blJudge = false;
                        }
                        else if ((iSize - 2 > i) && (byt2 == 0x28) && (byts[i + 2] == 0x49))
                        {
                            //JIS X 0201-1976 右側文字の一部 →ESC-(-I
                            strResult = "iso-2022-jp";
                            blJudge = false;
                        }
                    }
                }
            }


            //SJISのチェック
            if (blJudge)
            {
                // Counts 2 for each Shift_JIS lead byte (0x81 to 0x9F or 0xE0 to 0xFC) followed by
                // a valid trail byte, and skips the trail. Unlike IsSJIS, no byte makes the data
                // invalid; bytes that do not match are just passed.
                for (i = 0; i < iSize - 1; i++)
                {
                    byte byt = byts[i];//現在のバイト
                    byte byt2 = byts[i + 1];//次のバイト
                    if (((byt >= 0x81 && byt <= 0x9F) || (byt >= 0xE0 && byt <= 0xFC)) && ((byt2 >= 0x40 && byt2 <= 0x7E) || (byt2 >= 0x80 && byt2 <= 0xFC)))
                    {
                        iSJISCount = iSJISCount + 2;
                        i = i + 1;
                    }
                }

                //EUCのチェック
                for (i = 0; i < iSize - 1; i++)
                {
                    // Counts 2 for each EUC-JP two-byte pair (A1 to FE twice, or 8E with a
                    // half-width kana byte) and 3 for each 8F triple.
                    byte byt = byts[i];//現在のバイト
                    byte byt2 = byts[i + 1];//次のバイト

                    if ((byt >= 0xA1 && byt <= 0xFE && byt2 >= 0xA1 && byt2 <= 0xFE) || (byt == 0x8E && byt2 >= 0xA1 && byt2 <= 0xDF))
                    {
                        //半角カタカナ           →8EA1-8EDF
                        //JIS X 0208-1990        →A1A1-FEFE
                        iEUCCount = iEUCCount + 2;
                        i = i + 1;
                    }
                    else if (iSize - 2 > i && byt == 0x8F && byt2 >= 0xA1 && byt2 <= 0xFE && byts[i + 2] >= 0xA1 && byts[i + 2] <= 0xFE)
                    {
                        iEUCCount = iEUCCount + 3;
                        i = i + 2;
                    }
                }

                //UTF-8のチェック
                for (i = 0; i < iSize - 1; i++)
                {
                    byte byt = byts[i];//現在のバイト
                    byte byt2 = byts[i + 1];//次のバイト

                    // Only UTF-8 two-byte and three-byte forms are counted here; four-byte forms
                    // score nothing.
                    if (byt >= 0xC0 && byt <= 0xDF && byt2 >= 0x80 && byt2 <= 0xBF)
                    {
                        iUTF8Count = iUTF8Count + 2;
                        i = i + 1;
                    }
                    else if (iSize - 2 > i && byt >= 0xE0 && byt <= 0xEF && byt2 >= 0x80 && byt2 <= 0xBF && byts[i + 2] >= 0x80 && byts[i + 2] <= 0xBF)
                    {
                        iUTF8Count = iUTF8Count + 3;
                        i = i + 2;
                    }
                }

                // The highest score wins only when it is strictly greater than both others.
                // Example: the bytes E3 81 82 score Shift_JIS 2 (E3 81 as a pair), EUC-JP 0 and
                // UTF-8 3, so the result is "utf-8". Ties, including all scores at zero for plain
                // ASCII, leave "".
                if (iEUCCount > iSJISCount && iEUCCount > iUTF8Count)
                {
                    strResult = "EUC-JP";
                    blJudge = false;
                }
                else if (iSJISCount > iEUCCount && iSJISCount > iUTF8Count)
                {
                    strResult = "shift_jis";
                    blJudge = false;
                }
                else if (iUTF8Count > iEUCCount && iUTF8Count > iSJISCount)
                {
                    strResult = "utf-8";
                    blJudge = false;
                }
            }
            return strResult;
        }

        /// <summary>
        /// 文字列のエンコードを取得する
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static Encoding GetTextEncoding(string szString)
        {
            // As in GetCodeString(string), each character up to U+00FF becomes one byte of the
            // same value, so a string that carries raw bytes is judged on those bytes.
            return GetTextEncoding(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(szString));
        }

        /// <summary> 
        /// バイト配列の中身を判定 
        /// </summary>
        /// <param name="abyString"></param>
        /// <returns></returns>
        public static Encoding GetTextEncoding(byte[] abyString)
        {
            // Returns null when no rule decides. The steps run in order and each runs only while
            // enc is still null, so the first match wins.
            Encoding enc = null;//エンコード

            int iSJIS = 0;//Shift-JISの制定度計測用
            int iEUC = 0;//EUCの制定度計測用
            int iUTF8 = 0;//UTF8の制定度計測用
            bool blFlag1, blFlag2;

            //一部のエンコードにはBOM（バイトオーダーマーク）がある

            //UTF-32（LE)
            if (enc == null)
            {
                if (abyString.Length >= 4)
                {
                    // The UTF-32 little-endian BOM FF FE 00 00 starts with the UTF-16
                    // little-endian BOM FF FE, so it must be tested first or it would be taken for
                    // UTF-16. The "utf-32" and "utf-16" names give little-endian encodings.
                    if (abyString[0] == 0xFF && abyString[1] == 0xFE && abyString[2] == 0x00 && abyString[3] == 0x00)
                    {
                        enc = Encoding.GetEncoding("utf-32");
                    }
                }
            }
            //UTF-32（BE）
            if (enc == null)
            {
                if (abyString.Length >= 4)
                {
                    if (abyString[0] == 0x00 && abyString[1] == 0x00 && abyString[2] == 0xFE && abyString[3] == 0xFF)
                    {
                        enc = Encoding.GetEncoding("utf-32BE");
                    }
                }
            }
            //UTF-16（LE）
            if (enc == null)
            {
                if (abyString.Length >= 2)
                {
                    if (abyString[0] == 0xFF && abyString[1] == 0xFE)
                    {
                        enc = Encoding.GetEncoding("utf-16");
                    }
                }
            }
            //UTF-16（BE）
            if (enc == null)
            {
                if (abyString.Length >= 2)
                {
                    if (abyString[0] == 0xFE && abyString[1] == 0xFF)
                    {
                        enc = Encoding.GetEncoding("utf-16BE");
                    }
                }
            }

            //JISコード
            if (enc == null)
            {
                // ISO-2022-JP text is entirely 7-bit, so it would also pass the ASCII test;
                // checking the escape sequences first lets it be recognised.
                if (LIBString.IsJis(abyString))
                {
                    enc = Encoding.GetEncoding("iso-2022-jp");
                }
            }
            //US-ASCII
            if (enc == null)
            {
                // An empty array has no escape sequence and no high byte, so it is reported as
                // US-ASCII.
                if (LIBString.IsAscii(abyString))
                {
                    enc = Encoding.GetEncoding("us-ascii");
                }
            }

            //簡易判定　最も明確なコードが出力される
            //SHIFT_JIS,EUCJP,UTF8を同時に判定し判定に近いものを選択する
            // SJIS版は検訂で追加
            if (enc == null)
            {
                iSJIS = 0;
                iEUC = 0;
                iUTF8 = 0;
                bool blBomFlag = false;
                // All three checks always run. Each returns whether the whole buffer is valid in
                // its form and adds to its counter the bytes of the multi-byte sequences it
                // accepted before stopping, so a check that fails still leaves a partial score.
                blFlag1 = LIBString.IsUTF8(abyString, ref iUTF8, ref blBomFlag);
                blFlag2 = LIBString.IsSJIS(abyString, ref iSJIS);
                bool blFlag3 = LIBString.IsEUC(abyString, ref iEUC);
                // At least one form must be fully valid, but the choice among them uses the
                // scores. Example: E3 81 82 is valid UTF-8 with score 3; IsSJIS scores 2 for E3
                // 81, then rejects the lone 0x82 at the end; IsEUC scores 0. UTF-8 wins with 3.
                if (blFlag1 || blFlag2 || blFlag3)
                {
                    // Strict comparisons: when two forms score the same, for example valid
                    // Shift_JIS and EUC-JP with equal counts, no encoding is chosen and null is
                    // returned.
                    if (iEUC > iSJIS && iEUC > iUTF8)
                    {
                        enc = Encoding.GetEncoding("euc-jp");
                    }
                    else if (iSJIS > iEUC && iSJIS > iUTF8)
                    {
                        enc = Encoding.GetEncoding("shift-jis");
                    }
                    else if (iUTF8 > iEUC && iUTF8 > iSJIS)
                    {
                        // The BOM flag only decides whether the returned UTF8Encoding reports a
                        // preamble for writing; decoding works the same either way.
                        if (blBomFlag == true)
                        {
                            enc = new UTF8Encoding(true);
                        }
                        else
                        {
                            enc = new UTF8Encoding(false);
                        }
                    }
                }
            }

            return enc;
        }

        /// <summary> 
        /// バイト配列の中身を判定 
        /// </summary>
        /// <param name="abyString"></param>
        /// <returns></returns>
        public static string GetTextEncodingString(byte[] abyString)
        {
            // Follows the same steps as GetTextEncoding(byte[]) but returns a name for
            // Encoding.GetEncoding, or "" when undecided.
            string szEncoding = "";//エンコード
            int iSJIS = 0;//Shift-JISの制定度計測用
            int iEUC = 0;//EUCの制定度計測用
            int iUTF8 = 0;//UTF8の制定度計測用
            bool blFlag1, blFlag2;

            //一部のエンコードにはBOM（バイトオーダーマーク）がある

            //UTF-32（LE)
            if (szEncoding == "")
            {
                if (abyString.Length >= 4)
                    if (abyString[0] == 0xFF && abyString[1] == 0xFE && abyString[2] == 0x00 && abyString[3] == 0x00)
                        szEncoding = "utf-32";
            }

            //UTF-32（BE）
            if (szEncoding == "")
            {
                if (abyString.Length >= 4)
                    if (abyString[0] == 0x00 && abyString[1] == 0x00 && abyString[2] == 0xFE && abyString[3] == 0xFF)
                        szEncoding = "utf-32BE";
            }
            //UTF-16（LE）
            if (szEncoding == "")
            {
                if (abyString.Length >= 2)
                    if (abyString[0] == 0xFF && abyString[1] == 0xFE)
                        szEncoding = "utf-16";
            }
            //UTF-16（BE）
            if (szEncoding == "")
            {
                if (abyString.Length >= 2)
                    if (abyString[0] == 0xFE && abyString[1] == 0xFF)
                        szEncoding = "utf-16BE";
            }

            //JISコード
            if (szEncoding == "")
            {
                if (LIBString.IsJis(abyString))
                    szEncoding = "iso-2022-jp";
            }
            //US-ASCII
            if (szEncoding == "")
            {
                if (LIBString.IsAscii(abyString))
                    szEncoding = "us-ascii";
            }

            //簡易判定　最も明確なコードが出力される
            //SHIFT_JIS,EUCJP,UTF8を同時に判定し判定に近いものを選択する
            // SJIS版は検訂で追加
            if (szEncoding == "")
            {
                iSJIS = 0;
                iEUC = 0;
                iUTF8 = 0;
                bool blBomFlag = false;
                blFlag1 = LIBString.IsUTF8(abyString, ref iUTF8, ref blBomFlag);
                blFlag2 = LIBString.IsSJIS(abyString, ref iSJIS);
                bool blFlag3 = LIBString.IsEUC(abyString, ref iEUC);
                if (blFlag1 || blFlag2 || blFlag3)
                {
                    if (iEUC > iSJIS && iEUC > iUTF8)
                    {
                        szEncoding = "euc-jp";
                    }
                    else if (iSJIS > iEUC && iSJIS > iUTF8)
                    {
                        szEncoding = "shift-jis";
                    }
                    else if (iUTF8 > iEUC && iUTF8 > iSJIS)
                    {
                        // Only UTF-8 that contains the bytes EF BB BF is named "utf-8"; UTF-8
                        // without them gives "", the same as no decision, and URLDecodeString then
                        // decodes it as UTF-8 anyway.
                        if (blBomFlag == true)
                        {
                            szEncoding = "utf-8";
                        }
                        else
                        {
                            szEncoding = "";
                        }
                    }
                }
            }
            return szEncoding;
        }

        /// <summary>
        /// JISかどうかを判定する
        /// </summary>
        /// <param name="abyString"></param>
        /// <returns></returns>
        private static bool IsJis(byte[] abyString)
        {
            // Scans from the start and stops at the first decisive byte: any byte above 127 means
            // false, and the first recognised escape sequence means true. ASCII bytes before that
            // point are ignored, so "ABC" followed by ESC $ B is true.
            bool bln = false;
            int i;
            int iSize = abyString.Length;
            byte byt;
            byte byt2;
            byte byt3;
            byte byt4;
            byte byt5;
            byte byt6;
            bool blBreak = false;

            for (i = 0; i < iSize; i++)
            {
                byt = abyString[i];
                // A high byte ends the scan with false even if an escape sequence follows later.
                if (byt > 127)
                {
                    bln = false;
                    blBreak = true;
                }
                else if (i < iSize - 2)
                {
                    byt2 = abyString[i + 1];
                    byt3 = abyString[i + 2];
                    if (byt == 0x1B && byt2 == 0x28 && byt3 == 0x42)
                    {
                        //ASCII →ESC(B 
                        bln = true;
                        blBreak = true;
                    }
                    else if (byt == 0x1B && byt2 == 0x28 && byt3 == 0x4A)
                    {
                        //JIS X 0201-1976 左側文字の一部 →ESC(J
                        bln = true;
                        blBreak = true;
                    }
                    else if (byt == 0x1B && byt2 == 0x28 && byt3 == 0x49)
                    {
                        //半角カタカナ →ESC(I
                        bln = true;
                        blBreak = true;
                    }
                    else if (byt == 0x1B && byt2 == 0x24 && byt3 == 0x40)
                    {
                        //JIS X 0208― 1978 漢字 →ESC$@
                        bln = true;
                        blBreak = true;
                    }
                    else if (byt == 0x1B && byt2 == 0x24 && byt3 == 0x42)
                    {
                        //JIS X 0208― 1983 漢字 →ESC$B
                        bln = true;
                        blBreak = true;
                    }
                }
                // The four-byte ESC $ ( D is tried only when no three-byte sequence matched at
                // this position.
                if (blBreak == false && i < iSize - 3)
                {
                    byt2 = abyString[i + 1];
                    byt3 = abyString[i + 2];
                    byt4 = abyString[i + 3];
                    if (byt == 0x1B && byt2 == 0x24 && byt3 == 0x28 && byt4 == 0x44)
                    {
                        //JIS X 0212-1990 補助漢字 →ESC$(D
                        bln = true;
                        blBreak = true;
                    }
                }
                // ESC & @ alone matches no three-byte rule, so this six-byte form is checked as a
                // whole.
                if (blBreak == false && i < iSize - 5)
                {
                    byt2 = abyString[i + 1];
                    byt3 = abyString[i + 2];
                    byt4 = abyString[i + 3];
                    byt5 = abyString[i + 4];
                    byt6 = abyString[i + 5];
                    if (byt == 0x1B && byt2 == 0x26 && byt3 == 0x40 && byt4 == 0x1B && byt5 == 0x24 && byt6 == 0x42)
                    {
                        //JIS X 0208-1990 復活した漢字 →ESC&@ESC$B
                        bln = true;
                        blBreak = true;
                    }
                }

                if (blBreak == true)
                {
                    break;
                }
            }
            return bln;
        }

        /// <summary>
        /// ASCIIかどうかを判定する
        /// </summary>
        /// <param name="abyString"></param>
        /// <returns></returns>
        private static bool IsAscii(byte[] abyString)
        {
            // An empty array counts as ASCII; the first byte above 0x7F gives false.
            for (int i = 0; i < abyString.Length; i++)
            {
                if (abyString[i] < 0x00 || abyString[i] > 0x7F)
                {//0x00-0x7F以外のバイトがあれば、ASCIIではない
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// SHIFT-JISかどうかを判定する
        /// </summary>
        /// <param name="abyString"></param>
        /// <returns></returns>
        private static bool IsSJIS(byte[] abyString, ref int iSJIS)
        {

            // Validates the whole buffer as Shift_JIS while adding 2 to iSJIS for each two-byte
            // character. The counter is only added to, so the caller resets it to 0 first.
            int iSize = abyString.Length;
            byte byt, byt2;

            for (int i = 0; i < iSize; i++)
            {
                byt = abyString[i];//現在のバイト
                if (byt >= 0x00 && byt <= 0x7F)
                {
                    continue;//0x00-0x7Fなのは飛ばす
                }
                else if (byt >= 0xA1 && byt <= 0xDF)
                {
                    //0xA1-0xDFは半角カタカナなので数えずに飛ばす
                }
                else
                {
                    //0x81-9F と 0xE0-0xFCはSHIFT-JIS
                    //その後に続く文字は、0x40-0x7Eか0x80-0xFC
                    if (i < iSize - 1)
                    {
                        byt2 = abyString[i + 1];//次のバイト

                        if ((byt >= 0x81 && byt <= 0x9F) || (byt >= 0xE0 && byt <= 0xFC))
                        {
                            if ((byt2 >= 0x40 && byt2 <= 0x7E) || (byt2 >= 0x80 && byt2 <= 0xFC))
                            {
                                i = i + 1;
                                iSJIS = iSJIS + 2;
                                continue;
                            }
                        }
                    }
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// EUCかどうかを判定する
        /// </summary>
        /// <param name="abyString"></param>
        /// <returns></returns>
        private static bool IsEUC(byte[] abyString, ref int iEUC)
        {

            // Validates the whole buffer as EUC-JP, adding 2 for each two-byte character or
            // half-width kana and 3 for each three-byte supplementary character. Any high byte
            // that starts none of these forms returns false, including one in the last position.
            int iSize = abyString.Length;
            byte byt, byt2, byt3;


            for (int i = 0; i < iSize; i++)
            {
                byt = abyString[i];//現在のバイト
                if (byt >= 0x00 && byt <= 0x7F)
                {
                    continue;//0x00-0x7Fなのは飛ばす
                }
                else if (i < iSize - 1)
                {
                    byt2 = abyString[i + 1];//次のバイト

                    if (byt >= 0xA1 && byt <= 0xFE && byt2 >= 0xA1 && byt2 <= 0xFE)
                    {
                        //JIS X 0208-1990 →A1A1-FEFE
                        i = i + 1;
                        iEUC = iEUC + 2;
                        continue;
                    }
                    else if (byt == 0x8E && byt2 >= 0xA1 && byt2 <= 0xDF)
                    {
                        //半角カタカナ →8EA1-8EDF
                        i = i + 1;
                        iEUC = iEUC + 2;
                        continue;
                    }

                }
                // 0x8F is outside A1 to FE and is not 0x8E, so a supplementary-kanji lead always
                // reaches this three-byte check.
                if (i < iSize - 2)
                {
                    byt2 = abyString[i + 1];//次のバイト
                    byt3 = abyString[i + 2];//その次のバイト

                    if (byt == 0x8F && byt2 >= 0xA1 && byt2 <= 0xFE && byt3 >= 0xA1 && byt3 <= 0xFE)
                    {
                        //JIS X 0212-1990 補助漢字 →8FA1A1-8FFEFE

                        i = i + 2;
                        iEUC = iEUC + 3;
                        continue;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// UTF8かどうかを判定する
        /// </summary>
        /// <param name="abyString"></param>
        /// <param name="iUTF8"></param>
        /// <param name="blBomFlag"></param>
        /// <returns></returns>
        private static bool IsUTF8(byte[] abyString, ref int iUTF8, ref bool blBomFlag)
        {

            // Validates the whole buffer as UTF-8 with lead bytes C0 to DF, E0 to EF and F0 to F7
            // followed by 1, 2 or 3 continuation bytes in 80 to BF, adding the sequence length to
            // iUTF8. Any other high byte, or a sequence cut off at the end, returns false.
            int iSize = abyString.Length;
            byte byt, byt2, byt3, byt4;


            for (int i = 0; i < iSize; i++)
            {
                byt = abyString[i];//現在のバイト
                if (byt >= 0x00 && byt <= 0x7F)
                {
                    continue;//0x00-0x7Fなのは飛ばす
                }

                if (i < iSize - 1)
                {
                    byt2 = abyString[i + 1];//次のバイト

                    if (byt >= 0xC0 && byt <= 0xDF && byt2 >= 0x80 && byt2 <= 0xBF)
                    {
                        i = i + 1;
                        iUTF8 = iUTF8 + 2;
                        continue;
                    }
                }
                // EF BB BF sets the BOM flag wherever it appears in the buffer, not only at the
                // start; it is counted as a normal three-byte character.
                if (i < iSize - 2)
                {
                    byt2 = abyString[i + 1];//次のバイト
                    byt3 = abyString[i + 2];//その次のバイト

                    //一部ファイルにはEFBBBFというデータがファイルの先頭にあるデータがある　これのハンドリング

                    if (byt == 0xEF && byt2 == 0xBB && byt3 == 0xBF)
                    {
                        //BOMフラグ立つ
                        blBomFlag = true;

                        i = i + 2;
                        iUTF8 = iUTF8 + 3;
                        continue;
                    }
                    else if (byt >= 0xE0 && byt <= 0xEF && byt2 >= 0x80 && byt2 <= 0xBF && byt3 >= 0x80 && byt3 <= 0xBF)
                    {
                        i = i + 2;
                        iUTF8 = iUTF8 + 3;
                        continue;
                    }
                }
                if (i < iSize - 3)
                {
                    byt2 = abyString[i + 1];//次のバイト
                    byt3 = abyString[i + 2];//その次のバイト
                    byt4 = abyString[i + 3];//その次のバイト

                    if (byt >= 0xF0 && byt <= 0xF7 && byt2 >= 0x80 && byt2 <= 0xBF && byt3 >= 0x80 && byt3 <= 0xBF && byt4 >= 0x80 && byt4 <= 0xBF)
                    {
                        i = i + 3;
                        iUTF8 = iUTF8 + 4;
                        continue;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// 全角文字から半角文字に変換
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static string ZenkakuToHankaku(string szString)
        {
            // Each character is looked up in the full-width tables, and the half-width character
            // at the same index replaces it. Characters in no table, such as kana and the
            // ideographic space, are copied unchanged; null or empty input gives "".
            string Result = "";
            int iLoop;
            string szChar;
            int I, J;
            // Index-aligned with strHankakusuji: both the ideographic comma "、" and the full-width
            // comma "，" map to ",", and "－" maps to "-". Example: "ＡＢ１２" becomes "AB12".
            string strZenkakuSuji = "－、，０１２３４５６７８９";
            string strZenkakuAz = "ａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ";
            string strZenkakuAZ = "ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺ";
            string strHankakusuji = "-,,0123456789";
            string strHankakuaz = "abcdefghijklmnopqrstuvwxyz";
            string strHankakuAZ = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            if (szString != null && szString.Length > 0)
            {
                J = szString.Length;
                for (iLoop = 0; iLoop < J; iLoop++)
                {
                    szChar = szString.Substring(iLoop, 1);
                    I = strZenkakuSuji.IndexOf(szChar);
                    if (I >= 0)
                    {
                        Result = Result + strHankakusuji.Substring(I, 1);
                        continue;
                    }
                    I = strZenkakuAz.IndexOf(szChar);
                    if (I >= 0)
                    {
                        Result = Result + strHankakuaz.Substring(I, 1);
                        continue;
                    }
                    I = strZenkakuAZ.IndexOf(szChar);
                    if (I >= 0)
                    {
                        Result = Result + strHankakuAZ.Substring(I, 1);
                        continue;
                    }
                    Result = Result + szChar;
                }
            }
            return Result;
        }

        /// <summary>
        /// 半角文字から全角文字に変換
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static string HankakuToZenkaku(string szString)
        {
            // The reverse lookup of ZenkakuToHankaku, using the same index-aligned tables.
            string Result = "";
            int iLoop;
            string szChar;
            int I, J;
            string strZenkakuSuji = "－、，０１２３４５６７８９";
            string strZenkakuAz = "ａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ";
            string strZenkakuAZ = "ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺ";
            string strHankakusuji = "-,,0123456789";
            string strHankakuaz = "abcdefghijklmnopqrstuvwxyz";
            string strHankakuAZ = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            if (szString != null && szString.Length > 0)
            {
                J = szString.Length;
                for (iLoop = 0; iLoop < J; iLoop++)
                {
                    szChar = szString.Substring(iLoop, 1);
                    // IndexOf finds the first "," in the half-width table at index 1, so a
                    // half-width comma always becomes the ideographic comma "、", never the
                    // full-width comma "，".
                    I = strHankakusuji.IndexOf(szChar);
                    if (I >= 0)
                    {
                        Result = Result + strZenkakuSuji.Substring(I, 1);
                        continue;
                    }
                    I = strHankakuaz.IndexOf(szChar);
                    if (I >= 0)
                    {
                        Result = Result + strZenkakuAz.Substring(I, 1);
                        continue;
                    }
                    I = strHankakuAZ.IndexOf(szChar);
                    if (I >= 0)
                    {
                        Result = Result + strZenkakuAZ.Substring(I, 1);
                        continue;
                    }
                    Result = Result + szChar;
                }
            }
            return Result;
        }

        /// <summary>
        /// 半角カタカナがあるかどうかチェックします
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static bool CheckHankakuKana(string szString)
        {
            bool bln = false;
            int i;
            string szChar;
            int iSize;
            // Only these 46 base letters are detected; half-width small kana, the long-vowel mark
            // and the voicing marks are not in the list.
            string strHankakuKana = "ｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜｦﾝ";

            // Null gives false; the scan stops at the first listed character found.
            if (szString != null)
            {
                iSize = szString.Length;
                for (i = 0; i < iSize; i++)
                {
                    szChar = szString.Substring(i, 1);
                    if (strHankakuKana.IndexOf(szChar) >= 0)
                    {
                        bln = true;
                        break;
                    }
                }
            }
            return bln;
        }

        /// <summary>
        /// ワイルドカードのチェック
        /// </summary>
        /// <param name="szString"></param>
        /// <param name="szWildcard"></param>
        /// <returns></returns>
        public static bool CheckWildcard(string szString, string szWildcard)
        {
            bool bln = true;
            int iLoop;
            string szChar;
            int iLast;
            string szRegWildcard = "";

            // "?" becomes "." and "*" becomes ".*". Every other character is escaped and matches
            // only itself, so "a.b" does not match "axb".
            iLast = szWildcard.Length;
            szRegWildcard = "";
            for (iLoop = 0; iLoop < iLast; iLoop++)
            {
                szChar = szWildcard.Substring(iLoop, 1);
                if (szChar == "?")
                {
                    szRegWildcard = szRegWildcard + ".";
                    continue;
                }
                else if (szChar == "*")
                {
                    szRegWildcard = szRegWildcard + ".*";
                    continue;
                }
                szRegWildcard = szRegWildcard + Regex.Escape(szChar);
            }

            // In every case the pattern ends up starting with "^" and never gets a closing "$", so
            // it has to match at the start but may stop early: "ab" matches "abc", and "*.txt"
            // matches "a.txt.bak". An empty wildcard makes Substring throw here.
            if (szRegWildcard.Substring(0, 1) == "*")
            {
                szRegWildcard = "^" + szRegWildcard;
            }
            else if (szRegWildcard.Substring(0, 1) == ".")
            {
                szRegWildcard = "^" + szRegWildcard;
            }
            else if (szRegWildcard.Substring(0, 1) != "^")
            {
                szRegWildcard = "^" + szRegWildcard;
            }

            // IgnoreCase lets "AB*" match "abc", and Singleline lets "?" and "*" match line breaks
            // as well.
            Regex objRegexp = new Regex(szRegWildcard, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (objRegexp.Match(szString).Success)
            {
                bln = true;
            }
            else
            {
                bln = false;
            }
            return bln;
        }

        /// <summary>
        /// URLデコード
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        private static byte[] URLDecodeStringToByte(string szString)
        {
            byte[] abyResult = new byte[0];
            string szChar;
            byte byt;
            List<Byte> alData = new List<Byte>();
            int iLoop;
            int iStart;
            int iCount;

            //'0:1byteバイナリ　1:2byteバイナリ　2:ASCII
            int iFlag = -1;

            alData.Clear();
            // Decoding stops entirely at the first unescaped &, " or =, so "a=b" yields only the
            // byte for "a".
            for (iLoop = 0; iLoop < szString.Length; iLoop++)
            {

                // Upper-casing is only for recognising "U"; hex digits are read again from the
                // original text, and Convert.ToByte with base 16 accepts either case.
                szChar = szString.Substring(iLoop, 1).ToUpper();

                // A "%" is followed by two hex digits giving one byte, or by "U" or "u" and hex
                // digits read as two bytes in text order: "%41" gives 0x41, and "%U3042" gives 0x30
                // then 0x42. When a digit is not hex, the "%" is kept as an ordinary character and
                // the text after it is read again: "%zz" gives "%zz".
                if (szChar == "%")
                {
                    //16進数として読めない場合に戻す位置
                    iStart = iLoop;
                    // The list size is remembered so that the catch below can drop bytes this
                    // escape already added.
                    iCount = alData.Count;
                    //'-------------------------------
                    //'1byteバイナリなのか2byteバイナリかを判別
                    //'-------------------------------
                    iFlag = -1;


                    // "U" after "%" selects the two-byte form and skips the U; every other case
                    // uses the two-digit form, so iFlag is always 0 or 1 when the switch runs.
                    if (iLoop + 1 < szString.Length)
                    {
                        szChar = szString.Substring(iLoop + 1, 1).ToUpper();

                        if (szChar == "U")
                        {
                            //'uは飛ばし、2byteバイナリとして判別
                            iFlag = 1;
                            iLoop = iLoop + 1;
                        }
                        else if (szChar == "&" || szChar == "\"" || szChar == "=")
                        {
                            //'%&は　1byteバイナリとして判別 非対応文字により文字化けが発生するため
                            iFlag = 0;
                        }
                        else if (iLoop + 3 < szString.Length)
                        {
                            iFlag = 0;
                        }
                        else
                        {
                            iFlag = 0;
                        }
                    }
                    else
                    {
                        iFlag = 0;
                    }

                    try
                    {
                        switch (iFlag)
                        {
                            case 0:
                                iLoop = iLoop + 1;

                                // A "%" at the very end, or one with only a single hex digit after
                                // it, is dropped without adding anything, because the switch exits
                                // before the byte is stored.
                                if (iLoop >= szString.Length)
                                {
                                    break;
                                }

                                szChar = szString.Substring(iLoop, 1);
                                //URLエンコードされていない場合でも%が入った時点で
                                //バイナリとして判定する
                                byt = (byte)(Convert.ToByte(szChar, 16) * 16);
                                if (byt == 0xFE || byt == 0xFF)
                                {//特殊文字ではないことが確定したため即飛ばす※処理速度向上
                                    continue;
                                }
                                else
                                {
                                    // The second hex digit completes the byte, as in "%4a" giving
                                    // 0x40 + 0x0A = 0x4A; the loop's increment then moves past it.
                                    iLoop = iLoop + 1;
                                    if (iLoop >= szString.Length)
                                    {
                                        break;
                                    }
                                    szChar = szString.Substring(iLoop, 1);
                                    //文字列を16進数2桁としてバイトに変換
                                    byt = (byte)(byt + Convert.ToByte(szChar, 16));
                                    alData.Add(byt);
                                }
                                break;
                            case 1:
                                //2byteバイナリなら4文字
                                iLoop = iLoop + 1;

                                //4文字に満たない場合でも例外ではなくDBの状況で切り捨てて判定
                                if (iLoop < szString.Length)
                                {
                                    szChar = szString.Substring(iLoop, 1);
                                    byt = (byte)(Convert.ToByte(szChar, 16) * 16);

                                    iLoop = iLoop + 1;
                                    if (iLoop < szString.Length)
                                    {
                                        szChar = szString.Substring(iLoop, 1);
                                        byt = (byte)(byt + Convert.ToByte(szChar, 16));
                                        alData.Add(byt);
                                        iLoop = iLoop + 1;
                                    }
                                }

                                // With only three hex digits after "%U", the first byte is kept
                                // and the incomplete second one is dropped.
                                if (iLoop >= szString.Length)
                                {
                                    break;
                                }
                                szChar = szString.Substring(iLoop, 1);
                                byt = (byte)(Convert.ToByte(szChar, 16) * 16);

                                iLoop = iLoop + 1;
                                if (iLoop >= szString.Length)
                                {
                                    break;
                                }
                                szChar = szString.Substring(iLoop, 1);

                                byt = (byte)(byt + Convert.ToByte(szChar, 16));
                                alData.Add(byt);
                                break;
                            case 2:
                                //通常のUTF8 ガラケー対応
                                iLoop = iLoop + 1;
                                //4文字に満たない場合でも例外ではなくDBの状況で切り捨てて判定
                                if (iLoop < szString.Length)
                                {
                                    szChar = szString.Substring(iLoop, 1);
                                    byt = (byte)(Convert.ToByte(szChar, 16) * 16);

                                    iLoop = iLoop + 1;
                                    if (iLoop < szString.Length)
                                    {
                                        szChar = szString.Substring(iLoop, 1);
                                        byt = (byte)(byt + Convert.ToByte(szChar, 16));
                                        alData.Add(byt);
                                        iLoop = iLoop + 1;
                                    }
                                }

                                if (iLoop >= szString.Length)
                                {
                                    break;
                                }
                                szChar = szString.Substring(iLoop, 1);
                                ASCIIEncoding asciiEncode = new ASCIIEncoding();
                                alData.Add(asciiEncode.GetBytes(szChar)[0]);
                                break;
                            default:
                                break;
                        }
                    }
                    catch (FormatException)
                    {
                        //16進数でない文字が続く%は通常の文字として扱い、次の文字から判定し直す
                        alData.RemoveRange(iCount, alData.Count - iCount);
                        alData.Add(0x25);
                        // Resetting to the "%" position lets the loop's increment continue with
                        // the next character, so "%&x" keeps "%" and then stops at "&".
                        iLoop = iStart;
                    }

                }
                else if (szChar == "&" || szChar == "\"" || szChar == "=")
                {
                    //&が来たら終了
                    break;
                }
                else
                {
                    szChar = szString.Substring(iLoop, 1);
                    if (szChar == "+")
                    {
                        // A plus sign stands for a space, as in form encoding.
                        szChar = " ";
                    }
                    // Only the first byte of the ASCII encoding is kept; a character outside ASCII
                    // becomes '?' (0x3F).
                    byt = new ASCIIEncoding().GetBytes(szChar)[0];
                    alData.Add(byt);

                }
            }
            // When nothing was decoded, the zero-length array created at the start is returned.
            if (alData.Count > 0)
            {
                abyResult = alData.ToArray();
            }
            return abyResult;

        }

        /// <summary>
        /// URLデコード
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static string URLDecodeString(string szString)
        {
            // The decoded bytes pick their own decoder through GetTextEncodingString; an undecided
            // result falls back to UTF-8. Example: "%E3%81%82" gives E3 81 82, which is UTF-8
            // without a BOM, so the name is "" and UTF-8 decodes it. Empty input gives "".
            string str = "";
            byte[] abyData = new byte[1];
            string szEncodeName = "";
            abyData = URLDecodeStringToByte(szString);
            if (abyData.Length > 0)
            {
                szEncodeName = LIBString.GetTextEncodingString(abyData);
                if (szEncodeName.Length > 0)
                {
                    str = Encoding.GetEncoding(szEncodeName).GetString(abyData);
                }
                else
                {
                    str = Encoding.GetEncoding("utf-8").GetString(abyData);
                }
            }
            return str;
        }

        /// <summary>
        /// URLデコード
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static string URLDecodeUnicodeString(string szString)
        {
            string str = "";
            byte[] abyData = new byte[1];
            abyData = URLDecodeStringToByte(szString);
            if (abyData.Length > 0)
            {
                // "utf-16" is little-endian, so the bytes are paired low byte first: "%41%00"
                // gives "A".
                str = Encoding.GetEncoding("utf-16").GetString(abyData);
            }
            return str;
        }

        /// <summary>
        /// URLデコード
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static string URLDecodeUTF8String(string szString)
        {
            string str = "";
            byte[] abyData = new byte[1];
            abyData = URLDecodeStringToByte(szString);
            if (abyData.Length > 0)
            {
                // Always decodes as UTF-8, whatever the bytes look like; empty input gives "".
                str = Encoding.GetEncoding("utf-8").GetString(abyData);
            }
            return str;
        }

        /// <summary>
        /// URLデコード
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static string URLDecodeEUCString(string szString)
        {
            string str = "";
            byte[] abyData = new byte[1];
            abyData = URLDecodeStringToByte(szString);
            if (abyData.Length > 0)
            {
                //EUCは文字コードの指定が正しくできないので、検出されたEUCはEUC-JPを指定する
                str = Encoding.GetEncoding("EUC-JP").GetString(abyData);
            }
            return str;
        }

        /// <summary>
        /// URLデコード
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static string URLDecodeSHIFTJISString(string szString)
        {
            string str = "";
            byte[] abyData = new byte[1];
            abyData = URLDecodeStringToByte(szString);
            if (abyData.Length > 0)
            {
                // Always decodes as Shift_JIS; empty input gives "".
                str = Encoding.GetEncoding("shift_jis").GetString(abyData);
            }
            return str;
        }

        /// <summary>
        /// URLデコード
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static string URLDecodeJISString(string szString)
        {
            string str = "";
            byte[] abyData = new byte[1];
            abyData = URLDecodeStringToByte(szString);
            if (abyData.Length > 0)
            {
                // Always decodes as ISO-2022-JP, so escape sequences must be present in the
                // decoded bytes; empty input gives "".
                str = Encoding.GetEncoding("iso-2022-jp").GetString(abyData);
            }
            return str;
        }

        /// <summary>
        /// フラグ配列から番号の列挙文字列（例 1,3-5）を作成する
        /// </summary>
        /// <param name="ablValue"></param>
        /// <returns></returns>
        public static string MakeEnumString(ref bool[] ablValue)
        {
            // Turns flags into 1-based numbers, collapsing runs into ranges. Trace for
            // [T,F,T,T,T]: index 0 writes "1"; index 1 ends a one-element run with no suffix;
            // index 2 writes ",3"; the run reaches the end, so "-5" is added, giving "1,3-5". All
            // false gives "", and the array is not changed.
            int iLoop;
            bool blKanketu = false;
            string szEnum = "";
            int iStart = -1;

            blKanketu = false;
            szEnum = "";
            for (iLoop = 0; iLoop < ablValue.Length; iLoop++)
            {
                if (ablValue[iLoop])
                {
                    if (blKanketu == false)
                    {//この条件が無ければありえない
                        if (szEnum.Length > 0)
                        {
                            szEnum = szEnum + "," + (iLoop + 1).ToString();
                        }
                        else
                        {
                            szEnum = (iLoop + 1).ToString();
                        }
                        blKanketu = true;
                        iStart = iLoop;
                    }
                }
                else
                {
                    if (blKanketu)
                    {
                        // A run longer than one element gets "-" and iLoop, which is the 1-based
                        // number of its last true element.
                        if (iStart != iLoop - 1)
                        {
                            //一繋ぎの番号ではない
                            szEnum = szEnum + "-" + iLoop.ToString();
                        }
                        //ここまでが一繋りのデータ
                        blKanketu = false;
                    }
                }
            }
            // A run that reaches the last element is closed here; a single true at the end, as in
            // [F,T], stays "2".
            if (blKanketu && iStart != ablValue.Length - 1)
            {
                szEnum = szEnum + "-" + ablValue.Length.ToString();
            }
            return szEnum;
        }


        /// <summary>
        /// 番号の列挙文字列（例 1,3-5）からフラグ配列を作成する
        /// </summary>
        /// <param name="szValue"></param>
        /// <param name="ablValue"></param>
        /// <returns></returns>
        public static bool MakeEnumValue(string szValue, ref bool[] ablValue)
        {
            // Clears every flag, then sets those named in szValue. Numbers are 1-based, so "3-5"
            // sets indexes 2 to 4. The caller must size the array; the result is always true, and
            // unusable items are skipped without error.
            bool bln = true;
            string[] aszValue = null;

            int iStart;
            int iEnd;
            int iTemp;

            string[] aszTemp = null;
            string[] aszComma = new string[1];
            string[] aszHyphen = new string[1];

            aszComma[0] = ",";//半角カンマ
            aszHyphen[0] = "-";//半角ハイフォン

            int iLoop;
            for (iLoop = 0; iLoop < ablValue.Length; iLoop++)
            {
                ablValue[iLoop] = false;
            }

            // Full-width digits, commas and hyphens become half-width, and "、" also becomes ",",
            // so "1、3" splits into 1 and 3. Only half-width spaces are then removed. A null
            // szValue becomes "" here and leaves every flag false.
            szValue = ZenkakuToHankaku(szValue);//全角を半角に
            szValue = szValue.Replace(" ", "");//スペースを削除

            // Empty items from doubled or trailing commas are dropped.
            aszValue = szValue.Split(aszComma, StringSplitOptions.RemoveEmptyEntries);

            if (aszValue.Length > 0)
            {
                foreach (string szValue2 in aszValue)
                {
                    if (szValue2.Length > 0)
                    {
                        iEnd = szValue2.IndexOf(aszHyphen[0]);
                        if (iEnd >= 0)
                        {
                            //連続データの場合
                            aszTemp = szValue2.Split(aszHyphen, StringSplitOptions.RemoveEmptyEntries);
                            //一番目と二番目が数値であること
                            if (aszTemp.Length > 0 && aszTemp.Length == 2)
                            {
                                //一繋ぎの番号来たら
                                iTemp = 0;
                                // The number parsing is done by LIBMath.CheckNumber; when it
                                // rejects either side the item is skipped.
                                if (LIBMath.CheckNumber(aszTemp[0], ref iTemp))
                                {
                                    iStart = iTemp - 1;
                                    if (LIBMath.CheckNumber(aszTemp[1], ref iTemp))
                                    {
                                        iEnd = iTemp - 1;
                                        //入力値が範囲外なら終了
                                        if (iStart > iEnd)//大小が逆
                                        {
                                            // Reversed ranges are accepted: "5-3" is treated as
                                            // "3-5".
                                            LIBMath.Swap<int>(ref iStart, ref iEnd);//交換する
                                        }
                                        // Ends outside the array are pulled in: "0-2" starts at
                                        // index 0, and an end past the last flag stops at the last
                                        // index. A range lying wholly beyond the array, such as
                                        // "10-12" for 5 flags, leaves the start above the end, so
                                        // nothing is set.
                                        if (iStart <= 0)
                                        {
                                            iStart = 0;//範囲外は丸めて入れる
                                        }
                                        if (iEnd >= ablValue.Length)
                                        {
                                            iEnd = ablValue.Length - 1;//範囲外は丸めて入れる
                                        }

                                        for (iLoop = iStart; iLoop <= iEnd; iLoop++)
                                        {
                                            ablValue[iLoop] = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            //単一データの場合
                            //単一の値が来たら
                            iTemp = 0;
                            if (LIBMath.CheckNumber(szValue2, ref iTemp))
                            {
                                iTemp = iTemp - 1;
                                // A single number outside 1 to the array length is ignored.
                                if (0 <= iTemp && iTemp < ablValue.Length)
                                {
                                    ablValue[iTemp] = true;
                                }
                            }
                        }
                    }
                }
            }

            return bln;
        }

    }

}

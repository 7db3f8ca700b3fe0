/*
 * Pins the expected results of LIBString with xUnit facts and theories. Each test builds its input
 * in place and compares against literal expected strings, flags or encoding names. Areas covered
 * are trimming and substring cuts, version splitting, date and time text, byte-to-text conversion
 * and comparison, fixed-width integers, encoding detection from files, streams, bytes and strings,
 * full- and half-width conversion, wildcards, URL decoding and range lists. Tests that create temp
 * files or change CurrentCulture undo this in finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using nsValleTec;
using Xunit;

namespace nsValleTecTests
{
    /// <summary>
    /// LIBStringの各機能のテスト
    /// </summary>
    public class LIBStringTests
    {
        /// <summary>
        /// Shift_JIS sample bytes used by the file, byte-array and string detection checks in
        /// GetTextEncoding_FileAndByteArray.
        /// </summary>
        private static readonly byte[] abySJIS = { 0x82, 0xA0, 0x82, 0xA2, 0x82, 0xA4 };//あいう

        [Fact]
        public void Trim_RemovesSpacesTabsAndLineBreaksAtBothEnds()
        {
            // The full-width space U+3000 is stripped along with space, tab, CR and LF, while the
            // inner space of "a b" stays.
            Assert.Equal("a b", LIBString.Trim("\u3000 \t\r\na b \u3000\n"));
        }

        [Fact]
        public void LeftRightMid_CutByPosition()
        {
            Assert.Equal("AB", LIBString.Left("ABCDE", 2));
            Assert.Equal("DE", LIBString.Right("ABCDE", 2));
            // Mid takes a zero-based start and a length: from index 1, three characters of ABCDE
            // give BCD; without a length it runs to the end, so index 3 gives DE.
            Assert.Equal("BCD", LIBString.Mid("ABCDE", 1, 3));
            Assert.Equal("DE", LIBString.Mid("ABCDE", 3));
        }

        [Theory]
        [InlineData(-1, 2)]
        [InlineData(1, 0)]
        [InlineData(3, 5)]
        public void Mid_OutOfBounds_GivesEmpty(int iStart, int iLength)
        {
            // A negative start, a zero length, or a range past the end (3 + 5 > 5) all give an
            // empty string rather than an exception.
            Assert.Equal("", LIBString.Mid("ABCDE", iStart, iLength));
        }

        [Theory]
        [InlineData("1.2.3.4", "1", "2", "3", "4")]
        [InlineData("1.2", "1", "2", "", "")]
        [InlineData("1.2.3.4.5", "1", "2", "3", "4.5")]
        public void DivVersion_SplitsParts(string szVersion, string szMajorExpected, string szMinorExpected, string szBuildExpected, string szRevisionExpected)
        {
            string szMajor = "", szMinor = "", szBuild = "", szRevision = "";
            // The call returns true in all three rows. Missing parts come back empty, and text
            // after the third dot stays in the revision, so 1.2.3.4.5 gives revision 4.5.
            Assert.True(LIBString.DivVersion(szVersion, ref szMajor, ref szMinor, ref szBuild, ref szRevision));
            Assert.Equal(new[] { szMajorExpected, szMinorExpected, szBuildExpected, szRevisionExpected }, new[] { szMajor, szMinor, szBuild, szRevision });
        }

        [Fact]
        public void DateTimeToString_ThreeFormats()
        {
            // Single-digit month, day, minute and second make the zero padding visible in each of
            // the three formats.
            DateTime dt = new DateTime(2026, 1, 2, 13, 4, 5);
            Assert.Equal("2026/01/02 13:04:05", LIBString.DateTimeToString1(dt));
            Assert.Equal("2026.01.02 13:04:05", LIBString.DateTimeToString2(dt));
            Assert.Equal("2026年01月02日13時04分05秒", LIBString.DateTimeToString3(dt));
        }

        [Theory]
        [InlineData(2, 3, 4, 5, "2日03時間04分05秒")]
        [InlineData(1, 0, 5, 0, "1日00時間05分00秒")]
        [InlineData(0, 0, 5, 0, "05分00秒")]
        public void TimeSpanToString1_PadsBelowTheFirstUnit(int iDays, int iHours, int iMinutes, int iSeconds, string szExpected)
        {
            // Days print without padding, while hours, minutes and seconds are two digits. Leading
            // zero units are left out, so 0 days and 0 hours give 05分00秒.
            Assert.Equal(szExpected, LIBString.TimeSpanToString1(new TimeSpan(iDays, iHours, iMinutes, iSeconds)));
        }

        [Theory]
        [InlineData(1, "A-B")]
        [InlineData(0, "AB")]
        [InlineData(2, "A[0x0A]B")]
        public void ConvertByteToString_ControlCodeModes(int iMode, string szExpected)
        {
            // The input bytes are 41, 0A, 42, and the second argument 9 is larger than the array,
            // yet no error is expected. Mode 1 shows the control byte as -, mode 0 drops it, and
            // mode 2 writes it as [0x0A].
            Assert.Equal(szExpected, LIBString.ConvertByteToString(new byte[] { 0x41, 0x0A, 0x42 }, 9, iMode));
        }

        [Fact]
        public void ConvertByteToString_KeepsHighByteAsOneCharacter()
        {
            // A byte above 0x7F still yields exactly one character after A, so the result has
            // length 2.
            string str = LIBString.ConvertByteToString(new byte[] { 0x41, 0xC8 }, 2);
            Assert.Equal(2, str.Length);
            Assert.Equal('A', str[0]);
        }

        [Fact]
        public void CompareBytes_BytesUtf16AndAsciiText()
        {
            byte[] aby = { 0x00, 0x41, 0x00, 0x42, 0x00 };
            // The arguments are source, pattern, start in the source, start in the pattern and
            // length; from index 1, the bytes 41 00 42 match.
            Assert.True(LIBString.CompareBytes(aby, new byte[] { 0x41, 0x00, 0x42 }, 1, 0, 3));
            Assert.False(LIBString.CompareBytes(aby, new byte[] { 0x41, 0x00, 0x43 }, 1, 0, 3));
            // A string pattern is compared as UTF-16 little-endian, so AB spans four bytes,
            // whereas CompareBytesA compares one byte per character.
            Assert.True(LIBString.CompareBytes(aby, "AB", 1, 0, 4));
            Assert.True(LIBString.CompareBytesA(new byte[] { 0x41, 0x42 }, "AB", 0, 0, 2));
        }

        [Theory]
        [InlineData(4, 3, 2)]
        [InlineData(4, 0, 0)]
        [InlineData(0, 0, 1)]
        public void CompareBytes_RangeThatDoesNotFitOrIsEmpty_IsMismatch(int iSize, int iStart, int iLength)
        {
            byte[] aby = new byte[iSize];
            // Start 3 plus length 2 overruns a 4-byte array, a zero length counts as a mismatch,
            // and an empty array holds no byte, so all three rows return false.
            Assert.False(LIBString.CompareBytes(aby, new byte[4], iStart, 0, iLength));
        }

        [Fact]
        public void ToIntString_FixedWidthFromIntAndDouble()
        {
            // The value is right-aligned in the width. A longer number keeps only its last digits
            // (12345 in width 3 gives 345), and a double is cut toward zero, so -3.7 gives -3 and
            // 42.9 gives 42.
            Assert.Equal("   42", LIBString.ToIntString(42, 5));
            Assert.Equal("345", LIBString.ToIntString(12345, 3));
            Assert.Equal("   -3", LIBString.ToIntString(-3.7, 5));
            Assert.Equal("  42", LIBString.ToIntString(42.9, 4));
        }

        [Fact]
        public void GetTextEncoding_FileAndByteArray()
        {
            string szPath = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(szPath, abySJIS);
                // The file is read-only so that detection is shown to need only read access;
                // finally resets the attributes so Delete can succeed.
                File.SetAttributes(szPath, FileAttributes.ReadOnly);
                Assert.Equal("shift_jis", LIBString.GetTextEncoding(szPath, 0).WebName);
                // The string form spells the name with a hyphen, unlike the WebName shift_jis.
                Assert.Equal("shift-jis", LIBString.GetTextEncodingString(abySJIS));
                // 文字列の各文字がそのまま1バイトになる
                Assert.Equal("shift_jis", LIBString.GetTextEncoding(Encoding.Latin1.GetString(abySJIS)).WebName);
            }
            finally
            {
                File.SetAttributes(szPath, FileAttributes.Normal);
                File.Delete(szPath);
            }
            // Once the file is deleted, the path overload returns null instead of throwing.
            Assert.Null(LIBString.GetTextEncoding(szPath, 0));
        }

        [Theory]
        [InlineData("FF FE 00 00 41 00 00 00", "utf-32")]
        [InlineData("00 00 FE FF 00 00 00 41", "utf-32BE")]
        [InlineData("FF FE 41 00", "utf-16")]
        [InlineData("FE FF 00 41", "utf-16BE")]
        [InlineData("41 1B 24 42 24 22 1B 28 42", "iso-2022-jp")]
        [InlineData("1B 24 28 44 24 22", "iso-2022-jp")]
        [InlineData("41 42 0A", "us-ascii")]
        [InlineData("A4 A2 A4 A4 A4 A6", "euc-jp")]
        [InlineData("E3 81 82 E3 81 84 E3 81 86", "utf-8")]
        public void GetTextEncoding_DetectorBranches(string szHex, string szExpected)
        {
            // Spaces are removed before the hex is parsed. Byte-order marks pick UTF-32 or UTF-16
            // in either byte order, and 1B 24 escape sequences pick iso-2022-jp even after plain
            // text. Pure 7-bit text is us-ascii, and the last two rows carry no mark.
            Assert.Equal(szExpected, LIBString.GetTextEncoding(Convert.FromHexString(szHex.Replace(" ", ""))).WebName);
        }

        [Fact]
        public void GetTextEncoding_Utf8Preamble_OnlyWhenEFBBBFSeen()
        {
            byte[] abyBom = { 0xEF, 0xBB, 0xBF, 0xE3, 0x81, 0x82 };
            byte[] abyNoBom = { 0xE3, 0x81, 0x82, 0xE3, 0x81, 0x84, 0xE3, 0x81, 0x86 };
            // Only input starting with EF BB BF gives a UTF-8 encoding with a 3-byte preamble.
            // GetTextEncodingString names utf-8 only in that case and returns an empty string for
            // the same text without the mark.
            Assert.Equal(3, LIBString.GetTextEncoding(abyBom).GetPreamble().Length);
            Assert.Empty(LIBString.GetTextEncoding(abyNoBom).GetPreamble());
            Assert.Equal("utf-8", LIBString.GetTextEncodingString(abyBom));
            Assert.Equal("", LIBString.GetTextEncodingString(abyNoBom));
        }

        [Theory]
        [InlineData("ja-JP", "shift_jis")]
        [InlineData("en-US", "utf-8")]
        public void GetTextEncoding_StreamWithNoVerdict_FallsBackByCulture(string szCulture, string szExpected)
        {
            string szPath = Path.GetTempFileName();
            CultureInfo ciSaved = CultureInfo.CurrentCulture;
            try
            {
                // The bytes 41 80 lead to no verdict, so the stream overload falls back by
                // CurrentCulture: Japanese gives shift_jis and en-US gives utf-8.
                File.WriteAllBytes(szPath, new byte[] { 0x41, 0x80 });
                CultureInfo.CurrentCulture = new CultureInfo(szCulture);
                using (FileStream fs = new FileStream(szPath, FileMode.Open, FileAccess.Read))
                {
                    Assert.Equal(szExpected, LIBString.GetTextEncoding(fs, 0).WebName);
                }
            }
            finally
            {
                // The saved culture is put back so later code sees the culture it started with.
                CultureInfo.CurrentCulture = ciSaved;
                File.Delete(szPath);
            }
        }

        [Fact]
        public void GetCodeString_NamesShiftJis()
        {
            // 文字列の各文字がそのまま1バイトになる
            Assert.Equal("shift_jis", LIBString.GetCodeString("\u0082\u00A0\u0082\u00A2"));
        }

        [Theory]
        [InlineData("41 00 42 00", "utf-16")]
        [InlineData("E0 A1 E0 A1", "")]
        [InlineData("8F B0 A1", "EUC-JP")]
        [InlineData("1B 24 42 24 22", "iso-2022-jp")]
        public void GetCodeString_Rules(string szHex, string szExpected)
        {
            // GetCodeString uses its own spellings: utf-16 for alternating zero bytes, EUC-JP in
            // capitals, and an empty string when no rule fits the E0 A1 pairs.
            Assert.Equal(szExpected, LIBString.GetCodeString(Convert.FromHexString(szHex.Replace(" ", ""))));
        }

        [Fact]
        public void ZenkakuHankaku_ConvertBothWays()
        {
            // Full-width letters, digits, dash and comma become half-width and あ is kept; in the
            // other direction a half-width comma becomes 、 rather than a full-width comma.
            Assert.Equal("Ab1-2,3あ", LIBString.ZenkakuToHankaku("Ａｂ１－２，３あ"));
            Assert.Equal("Ａｂ１－２", LIBString.HankakuToZenkaku("Ab1-2"));
            Assert.Equal("、", LIBString.HankakuToZenkaku(","));
        }

        [Fact]
        public void CheckHankakuKana_FindsHalfWidthKatakana()
        {
            // One half-width katakana anywhere is enough for true; full-width katakana alone gives
            // false.
            Assert.True(LIBString.CheckHankakuKana("abcｱ"));
            Assert.False(LIBString.CheckHankakuKana("アイウ"));
        }

        [Theory]
        [InlineData("report.txt", "rep*.t?t", true)]
        [InlineData("report.txt", "x*", false)]
        [InlineData("REPORT.txt", "report", true)]
        public void CheckWildcard_IgnoresCaseAndTestsPrefix(string szString, string szWildcard, bool blExpected)
        {
            // Matching ignores case and only needs the pattern to match the start of the string: *
            // spans any run, ? one character, and "report" alone matches REPORT.txt.
            Assert.Equal(blExpected, LIBString.CheckWildcard(szString, szWildcard));
        }

        [Fact]
        public void URLDecode_DetectedUtf8AndUtf16()
        {
            // Without a named encoding, the percent bytes are detected as UTF-8. For %U and %u the
            // four hex digits are read as two little-endian bytes, so 4230 stands for U+3042.
            Assert.Equal("あい", LIBString.URLDecodeString("%E3%81%82%E3%81%84"));
            Assert.Equal("あい", LIBString.URLDecodeUTF8String("%E3%81%82%E3%81%84"));
            Assert.Equal("あい", LIBString.URLDecodeUnicodeString("%U4230%U4430"));
            Assert.Equal("あい", LIBString.URLDecodeUnicodeString("%u4230%u4430"));
        }

        [Fact]
        public void URLDecode_JapaneseCodePages()
        {
            // Each named decoder reads the percent bytes in its own code page; URLDecodeString
            // picks Shift_JIS from the bytes alone.
            Assert.Equal("あい", LIBString.URLDecodeSHIFTJISString("%82%A0%82%A2"));
            Assert.Equal("あい", LIBString.URLDecodeEUCString("%A4%A2%A4%A4"));
            Assert.Equal("あい", LIBString.URLDecodeJISString("%1B%24B%24%22%24%24%1B%28B"));
            Assert.Equal("あい", LIBString.URLDecodeString("%82%A0%82%A2"));
        }

        [Fact]
        public void URLDecode_PlusIsSpaceAndAmpersandEnds()
        {
            // + becomes a space and decoding stops at the first &, so c=d is dropped; a % or %u
            // without valid hex after it is copied as it stands.
            Assert.Equal("a b!", LIBString.URLDecodeString("a+b%21&c=d"));
            // 16進数が続かない%はそのまま残る
            Assert.Equal("a%", LIBString.URLDecodeString("a%&b"));
            Assert.Equal("%u30zz", LIBString.URLDecodeString("%u30zz"));
        }

        [Theory]
        [InlineData("10111", "1,3-5")]
        [InlineData("011", "2-3")]
        [InlineData("000", "")]
        public void MakeEnumString_FlagsToList(string szFlags, string szExpected)
        {
            // Each character becomes one flag, with 1 meaning set. Positions are 1-based, a run of
            // two or more set flags collapses to a-b, and no set flag gives an empty string.
            bool[] abl = Array.ConvertAll(szFlags.ToCharArray(), c => c == '1');
            Assert.Equal(szExpected, LIBString.MakeEnumString(ref abl));
        }

        [Theory]
        [InlineData("５－３", "001110")]
        [InlineData("1,\u30003,x", "100000")]
        [InlineData("0-99", "111111")]
        [InlineData("2,7", "010000")]
        public void MakeEnumValue_ListToFlags(string szValue, string szExpected)
        {
            bool[] abl = new bool[6];
            // With six flags, the call returns true in every row. Full-width 5-3 is read as the
            // range 3 to 5, and an item led by a full-width space or a non-number sets nothing.
            // Numbers outside 1 to 6 are dropped while the rest of a range such as 0-99 is kept.
            Assert.True(LIBString.MakeEnumValue(szValue, ref abl));
            Assert.Equal(szExpected, string.Concat(Array.ConvertAll(abl, bl => bl ? "1" : "0")));
        }
    }
}

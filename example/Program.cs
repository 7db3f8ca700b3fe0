/*
 * Calls several LIBString functions on fixed inputs and prints each result in brackets or after a
 * label. The calls cover trimming, splitting a version string into four parts, turning a range
 * list into flags and back, URL decoding, and formatting a fixed-width integer.
 */
using System;
using nsValleTec;

namespace nsValleTecExample
{
    /// <summary>
    /// LIBStringのいくつかの関数を固定の入力で呼び出して結果を表示する
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            string szMajor = "";
            string szMinor = "";
            string szBuild = "";
            string szRevision = "";
            bool[] ablValue = new bool[8];

            Console.WriteLine("Trim: [" + LIBString.Trim("\u3000 abc \t\r\n") + "]");

            LIBString.DivVersion("1.2.3.4", ref szMajor, ref szMinor, ref szBuild, ref szRevision);
            Console.WriteLine("DivVersion: " + szMajor + " / " + szMinor + " / " + szBuild + " / " + szRevision);

            // Per the tests, full-width digits and dash are accepted and number n sets entry n-1,
            // so this sets entries 0, 2 to 4 and 7 of the eight flags.
            LIBString.MakeEnumValue("１，３－５，８", ref ablValue);
            Console.WriteLine("MakeEnumString: " + LIBString.MakeEnumString(ref ablValue));

            Console.WriteLine("URLDecodeString: " + LIBString.URLDecodeString("%E3%81%82%E3%81%84+abc"));
            Console.WriteLine("ToIntString: [" + LIBString.ToIntString(-3.7, 5) + "]");
        }
    }
}

using System;
using System.Globalization;

namespace nsSELTALIAMath
{
    /// <summary>
    /// 数値に関するクラス
    /// </summary>
    public class LIBMath
    {
        /// <summary>
        /// 端数処理の方法
        /// </summary>
        public enum EHASUSYORI
        {
            /// <summary>
            /// 切り捨て（0方向へ）
            /// </summary>
            enmChangeInt
        }

        /// <summary>
        /// 文字列が整数かどうかチェックし、整数なら値を取得する
        /// </summary>
        /// <param name="szString">文字列</param>
        /// <param name="iValue">整数の値（整数でない場合は変更しない）</param>
        /// <returns>true:整数,false:整数ではない</returns>
        public static bool CheckNumber(string szString, ref int iValue)
        {
            bool bln = false;
            int iTemp = 0;
            // Leading and trailing half-width white space and a sign are accepted; a full-width
            // space, a fraction or a value outside int gives false.
            if (int.TryParse(szString, NumberStyles.Integer, CultureInfo.InvariantCulture, out iTemp))
            {
                iValue = iTemp;
                bln = true;
            }
            return bln;
        }

        /// <summary>
        /// 二つの値を交換する
        /// </summary>
        /// <param name="tValue1">値1</param>
        /// <param name="tValue2">値2</param>
        public static void Swap<T>(ref T tValue1, ref T tValue2)
        {
            T tTemp = tValue1;
            tValue1 = tValue2;
            tValue2 = tTemp;
        }

        /// <summary>
        /// 端数処理をする
        /// </summary>
        /// <param name="dData">数値</param>
        /// <param name="iKeta">小数点以下の桁数</param>
        /// <param name="enmHasu">端数処理の方法</param>
        /// <returns>端数処理した数値</returns>
        public static double HasuSyori(double dData, int iKeta, EHASUSYORI enmHasu)
        {
            double dResult = dData;
            double dScale = Math.Pow(10, iKeta);
            if (enmHasu == EHASUSYORI.enmChangeInt)
            {
                //小数点以下iKeta桁より下を0方向へ切り捨てる
                dResult = Math.Truncate(dData * dScale) / dScale;
            }
            return dResult;
        }
    }
}

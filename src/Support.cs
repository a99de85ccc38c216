/*
 * Declares shared enums and DalConvert, which parses integer text that may carry a two-character
 * radix prefix: 0x for hexadecimal, 0y for binary, 0n for decimal, and plain decimal otherwise.
 */
using System;
using Intel.DAL.Common.BinaryUtilities;
using System.Globalization;

namespace Intel.DAL.Common.BinaryUtilities
{
    #region bitwise enums

    /// <summary>
    /// This enum defines the bitwise operators
    /// </summary>
    public enum EBitwiseOperation { OR, AND, XOR, MAX };

    #endregion bitwise enums

    /// <summary>
    /// this enum defines the error associated with single or multi bit ECC errors
    /// </summary>
    public enum EEccError { NONE, SINGLE, DOUBLE, MULTI, MAX };

    public enum EIndexListFactoryIndexSize { Auto, Only31, Only63 };
    public enum EIndexListFactorySide { Default, OverrideLeft, OverrideRight };

    public class DalConvert
    {
        public static uint ToU32(string str)
        {
            try
            {
                // Strings under 3 characters are parsed as decimal without checking for a prefix,
                // so "0x" alone fails as decimal. Prefixes are matched case-sensitively, so "0X1F"
                // falls through to decimal and throws.
                return (str.Length < 3) ? Convert.ToUInt32(str, 10) : ((str.Substring(0, 2) == "0x") ? Convert.ToUInt32(str.Substring(2), 16) : ((str.Substring(0, 2) == "0y") ? Convert.ToUInt32(str.Substring(2), 2) : ((str.Substring(0, 2) == "0n") ? Convert.ToUInt32(str.Substring(2), 10) : Convert.ToUInt32(str, 10))));
            }
            catch (Exception ex)
            {
                // Any failure, including a null string reaching str.Length, is rethrown as a plain
                // Exception that names the input, with the original kept as the inner exception.
                throw new Exception("DalConvert.ToU32(string) exception for string " + str + ": " + ex.Message, ex);
            }
        }
        public static int ToI32(string str)
        {
            try
            {
                // Convert with base 16 or 2 reads the digits as two's complement, so "0xFFFFFFFF"
                // returns -1 rather than overflowing.
                return (str.Length < 3) ? Convert.ToInt32(str, 10) : ((str.Substring(0, 2) == "0x") ? Convert.ToInt32(str.Substring(2), 16) : ((str.Substring(0, 2) == "0y") ? Convert.ToInt32(str.Substring(2), 2) : ((str.Substring(0, 2) == "0n") ? Convert.ToInt32(str.Substring(2), 10) : Convert.ToInt32(str, 10))));
            }
            catch (Exception ex)
            {
                throw new Exception("DalConvert.ToI32(string) exception for string " + str + ": " + ex.Message, ex);
            }
        }
        public static void ToInteger32or64(
            string intStr,
            out Nullable<int> OffsetInt32,
            out Nullable<long> OffsetInt64)
        {
            Int32 o4Int32;
            Int64 o8Int64;

            OffsetInt32 = null;
            OffsetInt64 = null;

            // Unlike the other parsers, this one trims before checking length and prefix, and it
            // has no try/catch, so parse errors reach the caller unwrapped.
            intStr = intStr.Trim();
            if (intStr.Length < 3)
            {
                OffsetInt32 = Convert.ToInt32(intStr, 10);
            }
            else
            {
                switch (intStr.Substring(0, 2))
                {
                    case "0x":
                        {
                            string sHexString = intStr.Substring(2);
                            // Tries 32-bit first, then 64-bit: "0x7FFFFFFF" fills OffsetInt32,
                            // while "0x100000000" has too many digits for Int32 and fills
                            // OffsetInt64 with 4294967296. HexNumber reads eight digits as two's
                            // complement, so "0xFFFFFFFF" gives -1 in OffsetInt32.
                            if (Int32.TryParse(sHexString, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out o4Int32))
                            {
                                OffsetInt32 = o4Int32;
                            }
                            else if (Int64.TryParse(sHexString, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out o8Int64))
                            {
                                OffsetInt64 = o8Int64;
                            }
                            // If neither hex parse succeeds, both outputs stay null and no
                            // exception is thrown; otherwise exactly one output is set.
                            break;
                        }
                    case "0y":
                        OffsetInt32 = Convert.ToInt32(intStr.Substring(2), 2);
                        break;
                    case "0n":
                        OffsetInt32 = Convert.ToInt32(intStr.Substring(2), 10);
                        break;
                    default:
                        OffsetInt32 = Convert.ToInt32(intStr, 10);
                        break;
                }
            }
        }
        public static ulong ToU64(string str)
        {
            try
            {
                // Same prefix rules and error wrapping as ToU32, over the 64-bit unsigned range.
                return (str.Length < 3) ? Convert.ToUInt64(str, 10) : ((str.Substring(0, 2) == "0x") ? Convert.ToUInt64(str.Substring(2), 16) : ((str.Substring(0, 2) == "0y") ? Convert.ToUInt64(str.Substring(2), 2) : ((str.Substring(0, 2) == "0n") ? Convert.ToUInt64(str.Substring(2), 10) : Convert.ToUInt64(str, 10))));
            }
            catch (Exception ex)
            {
                throw new Exception("DalConvert.ToU64(string) exception for string " + str + ": " + ex.Message, ex);
            }
        }
    }
}

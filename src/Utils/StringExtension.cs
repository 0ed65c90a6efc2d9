/*
 * Split helpers that keep empty entries: for example, "a,,b".strSplit(",") yields "a", "" and "b".
 */
using System;

namespace 밴드등록기.Utils
{
    public static class StringExtension 
    {
        public static string[] strSplit(this string toSplit, string splitOn)
        {
            return toSplit.Split(new string[] { splitOn }, StringSplitOptions.None);
        }

        /// <summary>
        /// Splits wherever any of the given separators occurs.
        /// </summary>
        public static string[] strSplit(this string toSplit, string[] splitOn)
        {
            return toSplit.Split(splitOn, StringSplitOptions.None);
        }
    }
}

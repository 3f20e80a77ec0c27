/*
 * Orders strings so that runs of digits compare by numeric value, letters compare
 * case-insensitively, and other characters compare by char code. The object overload hands two
 * strings to the static Compare, which walks both strings one character at a time. Each pair of
 * digit runs goes to CompareNum, which uses ScanNumEnd to find each run's end and first non-zero
 * digit. CompareNum then moves both indices to the last digit of its run, so the shared increment
 * resumes after the numbers. Default is the only instance, because the constructor is private.
 */
using System;
using System.Collections;

namespace NationalInstruments.SignalExpress.Shared
{
    /// <summary>
    /// A Comparer that orders strings containing numbers by the number's numeric
    /// value, not string order. 
    /// </summary>
    /// <example><code>
    /// // Sorts strings containing numbers by the number's numeric value
    /// string[] arr = new string[] { "Figure 5.1", "Figure 12.1", "Figure 4.8", "Figure 4.9", "Figure 20.1" };
    /// 
    /// // Uses String::CompareTo
    /// Array::Sort(arr); //returns { "Figure 12.1", "Figure 20.1", "Figure 4.8", "Figure 4.9", "Figure 5.1" }
    /// 
    /// // Uses StringLogicalComparer::Compare
    /// Array::Sort(arr, StringLogicalComparer::Default); //returns { "Figure 4.8", "Figure 4.9", "Figure 5.1", "Figure 12.1", "Figure 20.1" }
    /// </code>
    ///  </example>
    public sealed class StringLogicalComparer : IComparer
    {


        private static readonly IComparer _default = new StringLogicalComparer();

        private StringLogicalComparer()
        {
        }

        public static IComparer Default { get { return _default; } }

        /// <summary>
        /// Nulls sort first and two nulls are equal. Any pair that is not two strings falls to
        /// Comparer.Default.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x == null && y == null) return 0;
            if (x == null) return -1;
            if (y == null) return 1;

            if (x is string && y is string)
                return Compare((string)x, (string)y);
            return Comparer.Default.Compare(x, y);
        }

        public static int Compare(string s1, string s2)
        {
            if (s1 == null && s2 == null) return 0;
            if (s1 == null) return -1;
            if (s2 == null) return 1;

            // An empty string sorts before any non-empty one.
            if ((s1.Length <= 0) && (s2.Length <= 0)) return 0;
            if (s1.Length <= 0) return -1;
            if (s2.Length <= 0) return 1;

            // A string starting with a letter or digit sorts after one that does not, so "_a"
            // comes before "a".
            bool s1LetterOrDigit = Char.IsLetterOrDigit(s1[0]);
            bool s2LetterOrDigit = Char.IsLetterOrDigit(s2[0]);
            if (s1LetterOrDigit && !s2LetterOrDigit) return 1;
            if (!s1LetterOrDigit && s2LetterOrDigit) return -1;

            int i1 = 0, i2 = 0; // current index
            int r = 0; // temp result
            while (true)
            {
                bool c1 = Char.IsDigit(s1[i1]);
                bool c2 = Char.IsDigit(s2[i2]);
                if (!c1 && !c2)
                {
                    bool letter1 = Char.IsLetter(s1[i1]);
                    bool letter2 = Char.IsLetter(s2[i2]);
                    // Both letters are compared in upper case, so "a" and "A" tie and the walk
                    // continues.
                    if (letter1 && letter2)
                    {
                        r = Char.ToUpper(s1[i1]).CompareTo(Char.ToUpper(s2[i2]));
                        if (r != 0) return r;
                    }
                    else if (!letter1 && !letter2)
                    {
                        r = s1[i1].CompareTo(s2[i2]);
                        if (r != 0) return r;
                    }
                    else
                    {
                        // A non-letter sorts before a letter: for "a-" against "ab", '-' meets 'b'
                        // and the result is -1.
                        if (letter1 == false) return -1;
                        if (letter2 == false) return 1;
                    }
                }
                else if (c1 && c2)
                {
                    r = CompareNum(s1, ref i1, s2, ref i2);
                    if (r != 0) return r;
                }
                else
                {
                    // A digit sorts before a non-digit at the same step, so "a1" comes before
                    // "ab".
                    if (c1) return -1;
                    if (c2) return 1;
                }
                // After a digit run, the indices point at each run's last digit, so they can
                // differ between the two strings.
                i1++;
                i2++;
                // If one string runs out first, it sorts first: "ab" against "abc" returns -1.
                if ((i1 >= s1.Length) && (i2 >= s2.Length)) return 0;
                if (i1 >= s1.Length) return -1;
                if (i2 >= s2.Length) return 1;
            }
        }


        /// <summary>
        /// Leading zeros are ignored, so fewer significant digits means smaller: in "Figure 4.8"
        /// against "Figure 12.1", "4" has one digit and "12" has two, giving -1. Equal lengths
        /// compare digit by digit. On a full tie, more leading zeros sorts first, so "007" comes
        /// before "07", and "00" before "0".
        /// </summary>
        private static int CompareNum(string s1, ref int i1, string s2, ref int i2)
        {
            int nzStart1 = i1, nzStart2 = i2; // nz = non zero
            int end1 = i1, end2 = i2;

            ScanNumEnd(s1, i1, ref end1, ref nzStart1);
            ScanNumEnd(s2, i2, ref end2, ref nzStart2);
            int start1 = i1; i1 = end1 - 1;
            int start2 = i2; i2 = end2 - 1;

            int nzLength1 = end1 - nzStart1;
            int nzLength2 = end2 - nzStart2;

            if (nzLength1 < nzLength2) return -1;
            if (nzLength1 > nzLength2) return 1;

            for (int i = nzStart1, ii = nzStart2; i <= i1; i++, ii++)
            {
                int r = s1[i].CompareTo(s2[ii]);
                if (r != 0) return r;
            }

            int length1 = end1 - start1;
            int length2 = end2 - start2;
            if (length1 == length2) return 0;
            if (length1 > length2) return -1;
            return 1;
        }

        /// <summary>
        /// Sets end to one past the last digit, and nzStart to the first digit that is not '0', or
        /// to end if the run is all zeros. The caller must pass a start that is a digit.
        /// </summary>
        private static void ScanNumEnd(string s, int start, ref int end, ref int nzStart)
        {
            nzStart = start;
            end = start;
            bool countZeros = true;
            while (Char.IsDigit(s, end))
            {
                if (countZeros && s[end].Equals('0'))
                    nzStart++;
                else countZeros = false;
                end++;
                if (end >= s.Length) break;
            }
        }
    }
}

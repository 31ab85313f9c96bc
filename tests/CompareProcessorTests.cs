/*
 * Checks CompareProcessor runs by treating each character as one line. Runs writes each result as
 * the first letter of its status followed by its length, so an unchanged run of two lines reads
 * "N2". The cases cover a line inserted or removed in the middle, at the end or at the start,
 * replacements, empty sides and a repeated block.
 */
using System.Linq;

using ixmeren.utils.document.compare;
using Xunit;

namespace red_horn.Tests
{
    public class CompareProcessorTests
    {
        private static string Runs(string source, string target)
        {
            DocumentCompareList s = new DocumentCompareList(), t = new DocumentCompareList();
            foreach (char c in source) s.AddCompareList(c.ToString());
            foreach (char c in target) t.AddCompareList(c.ToString());
            // The runs are joined with single spaces in the order CompareResults returns them.
            return string.Join(" ", new CompareProcessor(s, t).CompareResults().Cast<CompareResultBetween>()
                .Select(r => r.Status.ToString()[0] + r.Length.ToString()));
        }

        [Theory]
        [InlineData("abcd", "abXcd", "N2 A1 N2")]
        [InlineData("abXcd", "abcd", "N2 R1 N2")]
        [InlineData("abcd", "aXcd", "N1 C1 N2")]
        [InlineData("abcd", "abcdX", "N4 A1")]
        [InlineData("abcd", "Xbcd", "C1 N3")]
        [InlineData("abcd", "abcXd", "N3 A1 N1")]
        [InlineData("", "ab", "A2")]
        [InlineData("ab", "", "R2")]
        [InlineData("abab", "ab", "N2 R2")]
        public void RunsCoverBothSides(string source, string target, string runs)
        {
            Assert.Equal(runs, Runs(source, target));
        }
    }
}

/*
 * Source counts every element it yields in evaluated. A final count of 3 therefore proves that
 * Chace passes over the source only once, even across repeated and interleaved enumerations.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zenvatro.Extension;

namespace SelfDecombine.Tests
{
    public class EnumerableTests
    {
        int evaluated;

        IEnumerable<int> Source()
        {
            for (int i = 0; i < 3; i++)
            {
                evaluated++;
                yield return i;
            }
        }

        [Fact]
        public void ChaceEvaluatesSourceOnce()
        {
            var chace = Source().Chace();
            using (var first = chace.GetEnumerator())
            {
                Assert.True(first.MoveNext());
                Assert.Equal(new[] { 0, 1, 2 }, chace.ToArray());
                Assert.Equal(new[] { 0, 1, 2 }, chace.ToArray());
                // The first enumerator was paused after 0 and resumes at 1 while the other
                // enumerations run.
                Assert.True(first.MoveNext());
                Assert.Equal(1, first.Current);
            }
            Assert.Equal(3, evaluated);
        }
    }
}

/*
 * Checks IndexOf, WhereNotNull and CountAll on one array that holds a null and a repeated value.
 */
using Xunit;

namespace com.mivenia.framework.common.ui.Tests
{
    using Assert = Xunit.Assert;

    public class LinqExtensionsTests
    {
        [Fact]
        public void IndexOfWhereNotNullAndCountAllWalkTheSequence()
        {
            var items = new[] { "a", null, "b", "a" };

            Assert.Equal(2, items.IndexOf("b"));
            Assert.Equal(-1, items.IndexOf("c"));
            // A null target finds the first null element, at index 1; without one the result is
            // -1.
            Assert.Equal(1, items.IndexOf(null));
            Assert.Equal(-1, new[] { "a" }.IndexOf(null));
            Assert.Equal(new[] { "a", "b", "a" }, items.WhereNotNull());
            Assert.Equal(4, items.CountAll());
        }
    }
}

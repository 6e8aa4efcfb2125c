/*
 * Checks that shuffling keeps every element exactly once, reaches all orders and handles empty and
 * single sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ShuffleExtensionsTests
{
    [Fact]
    public void ShuffleYieldsEveryPermutationOfEachElementOnce()
    {
        int[] source = Enumerable.Range(0, 50).ToArray();
        IEnumerable<int> shuffled = source.Shuffle(new Random(1));
        Assert.Equal(source, shuffled.OrderBy(x => x));
        Assert.Equal(source, shuffled.OrderBy(x => x));
        Random random = new Random(2);
        // Three elements have 3! = 6 orders, and 300 draws from one shared generator should reach
        // all of them.
        Assert.Equal(6, Enumerable.Range(0, 300).Select(i => string.Concat(new[] { 1, 2, 3 }.Shuffle(random))).Distinct().Count());
        Assert.Empty(new int[0].Shuffle(random));
        Assert.Equal(new[] { 7 }, new[] { 7 }.Shuffle(random));
    }
}

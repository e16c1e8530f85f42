/*
 * Checks ObjectPool. Allocate fills it, Get hands out free items until it answers null, and
 * Release frees one item for the next Get. Clear frees them all, handed out again in index order.
 * GetByIndex answers null past the end.
 */
using System.Text;
using Xunit;

// The host stand-in's scene is static, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ObjectPoolTests
{
    [Fact]
    public void GetsUntilExhaustedThenReleasesAndClears()
    {
        var pool = new ObjectPool<StringBuilder>();
        pool.Allocate(2);
        Assert.Equal(2, pool.Size());

        ObjectPoolItem<StringBuilder> first = pool.Get();
        ObjectPoolItem<StringBuilder> second = pool.Get();
        Assert.NotNull(first.value);
        Assert.NotSame(first, second);
        Assert.Null(pool.Get());

        pool.Release(first);
        Assert.Same(first, pool.Get());

        pool.Clear();
        Assert.Same(first, pool.Get());
        Assert.Same(second, pool.Get());
        Assert.Same(second, pool.GetByIndex(1));
        Assert.Null(pool.GetByIndex(2));
    }
}

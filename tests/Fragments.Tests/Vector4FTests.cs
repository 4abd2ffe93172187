/*
 * Checks that LoadFrom copies X, Y, Z and W from an mu value into the vector's float components.
 */
namespace Fragments.Tests;

public class Vector4FTests
{
    [Fact]
    public void LoadingTakesAllFourComponentsFromTheSource()
    {
        var vector = new Vector4F();

        vector.LoadFrom(new mu { X = 1, Y = 2, Z = 3, W = 4 });

        Assert.Equal((1f, 2f, 3f, 4f), (vector.X, vector.Y, vector.Z, vector.W));
    }
}

/*
 * Checks that SafeInt and SafeFloat give back the value they were built with, add and subtract,
 * and read 0 after Dispose.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SafeNumbersTests
{
    [Fact]
    public void SafeIntAndSafeFloatReadBackAddSubtractAndClear()
    {
        var five = new EncryptedVariables.SafeInt(5);
        var three = new EncryptedVariables.SafeInt(3);
        Assert.Equal(5, five.GetValue());
        Assert.Equal(8, (five + three).GetValue());
        Assert.Equal(2, (five - three).GetValue());
        Assert.Equal(int.MaxValue, new EncryptedVariables.SafeInt(int.MaxValue).GetValue());
        five.Dispose();
        Assert.Equal(0, five.GetValue());

        var half = new EncryptedVariables.SafeFloat(0.5f);
        Assert.Equal(0.5f, half.GetValue());
        Assert.Equal(2f, (half + new EncryptedVariables.SafeFloat(1.5f)).GetValue());
        half.Dispose();
        Assert.Equal(0f, half.GetValue());
    }
}

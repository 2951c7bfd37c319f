namespace AldaVio.Core.Runtime
{
    /// <summary>
    /// A value matched by the Like and Slike patterns of ComparisonExtensions.
    /// </summary>
    public interface IStringComparable
    {
        string StringValue { get; }
    }
}

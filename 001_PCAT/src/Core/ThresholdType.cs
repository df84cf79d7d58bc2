namespace PCAT.Core
{
    /// <summary>
    /// Selects the lower or the upper alert threshold of a channel.
    /// </summary>
    public enum ThresholdType
    {
        Lower,
        Upper
    }
}

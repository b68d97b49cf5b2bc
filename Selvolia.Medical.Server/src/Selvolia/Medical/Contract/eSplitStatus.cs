namespace Selvolia.Medical.Contract
{
    /// <summary>
    /// Where a result stands when a sync answer is sent in several fragments.
    /// </summary>
    public enum eSplitStatus
    {
        Partial,
        Complete
    }
}

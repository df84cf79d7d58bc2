namespace PCAT.Core
{
    /// <summary>
    /// The kind of test being run; the name is written to the screen and device logs.
    /// </summary>
    public enum TestType
    {
        Panel,
        Final,
        Osprey,
        Mca,
        Unit,
        Box
    }
}

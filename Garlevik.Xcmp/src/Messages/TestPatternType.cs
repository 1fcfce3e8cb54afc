namespace Garlevik.Xcmp.Messages
{
    /// <summary>
    /// Selects one of two test patterns by wire code.
    /// </summary>
    public enum TestPatternType : byte
    {
        TestPattern_V52 = 0,
        TestPattern_1011 = 1
    }
}

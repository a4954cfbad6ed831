namespace FenteNor.Cafe.Logging
{
    /// <summary>
    /// High is written at the Warnings level, Medium at the Info level.
    /// </summary>
    public enum LogImportance
    {
        High,
        Medium,
    }
}

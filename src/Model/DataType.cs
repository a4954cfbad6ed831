namespace FenteNor.Cafe.Model
{
    /// <summary>
    /// The kind of a value; Null leaves it to the other side of a conversion.
    /// </summary>
    public enum DataType
    {
        Null,
        String,
        Integer,
        Boolean,
    }
}

namespace FenteNor.Cafe.DataTypes
{
    /// <summary>
    /// Object is the form a store keeps a value in; Native is the property's own .NET value.
    /// </summary>
    public enum TechnicalDataType
    {
        Object,
        Native,
    }
}

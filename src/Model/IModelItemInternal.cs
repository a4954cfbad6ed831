namespace FenteNor.Cafe.Model
{
    /// <summary>
    /// The item as its serializers see it: the store object it is kept in and the property that
    /// holds it.
    /// </summary>
    public interface IModelItemInternal : IModelItem
    {
        object PersistenceObject { get; set; }
        IModelPropertyInternal ParentObject { get; set; }
        bool MarkedForMassDelete { get; }
        /// <summary>
        /// The property of the given property type; itemType null means the item's own type.
        /// </summary>
        IModelPropertyInternal GetProperty(string propertyTypeId, IModelItemType itemType);
    }
}

/*
 * Item serializer contract: find an item's store object through its parent property, build an item
 * from it, save it and delete it; Enabled switches the serializer on or off.
 */
namespace FenteNor.Cafe.Model.Serialize
{
    public interface IModelItemSerializer
    {
        bool Enabled { get; set; }
        PersistenceObject LoadPersistenceObject(IModelPropertyInternal parentProperty);
        IModelItem Create(IModelPropertyInternal parentProperty, PersistenceObject persistenceObject);
        void CreateOrModify(IModelItemInternal item, IModelPropertyInternal parentProperty);
        void Delete(IModelItemInternal item, IModelPropertyInternal parentProperty);
    }
}

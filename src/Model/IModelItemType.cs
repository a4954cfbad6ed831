/*
 * Item types look up property types by id and create items.
 */
namespace FenteNor.Cafe.Model
{
    public interface IModelItemType
    {
        IModelPropertyType GetPropertyType(string propertyTypeId);
        IModelItem CreateInstance(bool neverCommitted);
    }
}

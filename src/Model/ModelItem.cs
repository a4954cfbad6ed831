/*
 * An item keeps one property per property type of its item type, made at construction in the
 * type's order, all sharing the neverCommitted flag given. It also holds the store object and the
 * parent property that serializers set.
 */
using System.Collections.Generic;
namespace FenteNor.Cafe.Model
{
    public class ModelItem : IModelItemInternal
    {
        private ModelItemType itemType;
        private IList<IModelPropertyInternal> properties = new List<IModelPropertyInternal>();
        private object persistenceObject;
        private IModelPropertyInternal parentObject;
        private bool markedForMassDelete;
        //
        public ModelItem(ModelItemType itemType, bool neverCommitted)
        {
            this.itemType = itemType;
            // Property types added to the item type later do not reach this item.
            foreach (IModelPropertyType propertyType in itemType.PropertyTypes)
                properties.Add(new ModelProperty(propertyType, this, neverCommitted));
        }
        public object PersistenceObject
        {
            get { return persistenceObject; }
            set { persistenceObject = value; }
        }
        public IModelPropertyInternal ParentObject
        {
            get { return parentObject; }
            set { parentObject = value; }
        }
        /// <summary>
        /// Set while the item goes with a deletion of all its kind, so its own store object stays.
        /// </summary>
        public bool MarkedForMassDelete
        {
            get { return markedForMassDelete; }
            set { markedForMassDelete = value; }
        }
        public IModelPropertyInternal GetProperty(string propertyTypeId, IModelItemType itemType)
        {
            // Finds a property by linear search; an item type other than this item's own yields
            // null, and with duplicate ids the first match wins.
            if (itemType == null || itemType == this.itemType)
                foreach (IModelPropertyInternal property in properties)
                    if (property.Id == propertyTypeId)
                        return property;
            return null;
        }
    }
}

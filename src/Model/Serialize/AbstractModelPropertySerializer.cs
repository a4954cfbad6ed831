/*
 * Base for property serializers that keeps what Load and Commit need: the property type, the name
 * its value has in the store, and the serializers of the owning item and of any nested item.
 * SaveDefaultValue and SourceDataType start as false and Null and are set after construction;
 * subclasses implement Load and Commit.
 */
namespace FenteNor.Cafe.Model.Serialize
{
    public abstract class AbstractModelPropertySerializer : IModelPropertySerializer
    {
        private IModelPropertyType propertyType;
        private string persistenceName;
        private IModelItemSerializer parentItemSerializer;
        private IModelItemSerializer itemSerializer;
        private bool saveDefaultValue;
        private DataType sourceDataType;
        //
        /// <summary>
        /// parentItemSerializer serializes the item the property belongs to; itemSerializer the item
        /// that is the property's value, if any.
        /// </summary>
        protected AbstractModelPropertySerializer(IModelPropertyType propertyType, string persistenceName, IModelItemSerializer parentItemSerializer, IModelItemSerializer itemSerializer)
        {
            this.propertyType = propertyType;
            this.persistenceName = persistenceName;
            this.parentItemSerializer = parentItemSerializer;
            this.itemSerializer = itemSerializer;
        }
        public IModelPropertyType PropertyType
        {
            get { return propertyType; }
        }
        public string PersistenceName
        {
            get { return persistenceName; }
        }
        public IModelItemSerializer ParentItemSerializer
        {
            get { return parentItemSerializer; }
        }
        public IModelItemSerializer ItemSerializer
        {
            get { return itemSerializer; }
        }
        public bool SaveDefaultValue
        {
            get { return saveDefaultValue; }
            set { saveDefaultValue = value; }
        }
        public DataType SourceDataType
        {
            get { return sourceDataType; }
            set { sourceDataType = value; }
        }
        public abstract void Load(IModelPropertyInternal property);
        public abstract void Commit(IModelPropertyInternal property);
    }
}

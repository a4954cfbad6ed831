/*
 * A property type's id, data type and default are fixed at construction; only its serializer can
 * change afterwards.
 */
using FenteNor.Cafe.Model.Serialize;
namespace FenteNor.Cafe.Model
{
    /// <summary>
    /// The type of a property that holds a plain value.
    /// </summary>
    public class ModelPropertyType : IModelPropertyType
    {
        private string id;
        private DataType dataType;
        private object defaultValue;
        private IModelPropertySerializer propertySerializer;
        //
        public ModelPropertyType(string id, DataType dataType, object defaultValue)
        {
            this.id = id;
            this.dataType = dataType;
            this.defaultValue = defaultValue;
        }
        public string Id
        {
            get { return id; }
        }
        public DataType DataType
        {
            get { return dataType; }
        }
        public object DefaultValue
        {
            get { return defaultValue; }
        }
        public IModelPropertySerializer PropertySerializer
        {
            get { return propertySerializer; }
            // Set by ModelItemSerializer.AddModelPropertySerializer; a property type holds one
            // serializer, so a later registration replaces the earlier one.
            set { propertySerializer = value; }
        }
    }
}

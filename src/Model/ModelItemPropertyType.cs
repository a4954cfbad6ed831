namespace FenteNor.Cafe.Model
{
    /// <summary>
    /// The type of a property whose value is an item of ItemType.
    /// </summary>
    public class ModelItemPropertyType : ModelPropertyType
    {
        private ModelType model;
        private IModelItemType itemType;
        //
        public ModelItemPropertyType(string id, ModelType model, IModelItemType itemType)
            : base(id, DataType.Null, null)
        {
            this.model = model;
            this.itemType = itemType;
        }
        public ModelType Model
        {
            get { return model; }
        }
        public IModelItemType ItemType
        {
            get { return itemType; }
        }
    }
}

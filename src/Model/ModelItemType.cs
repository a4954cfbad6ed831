using System.Collections.Generic;
namespace FenteNor.Cafe.Model
{
    public class ModelItemType : IModelItemType
    {
        private IList<IModelPropertyType> propertyTypes = new List<IModelPropertyType>();
        //
        public IList<IModelPropertyType> PropertyTypes
        {
            get { return propertyTypes; }
        }
        public IModelPropertyType GetPropertyType(string propertyTypeId)
        {
            foreach (IModelPropertyType propertyType in propertyTypes)
                if (propertyType.Id == propertyTypeId)
                    return propertyType;
            return null;
        }
        /// <summary>
        /// Makes an item with one property for each property type; neverCommitted items are new,
        /// so their values are not loaded and are all written on the first save.
        /// </summary>
        public IModelItem CreateInstance(bool neverCommitted)
        {
            return new ModelItem(this, neverCommitted);
        }
    }
}

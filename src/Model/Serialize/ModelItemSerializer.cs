/*
 * The base keeps the property types registered through AddModelPropertySerializer in registration
 * order, and its save and delete walk that list: CreateOrModify commits each property, and Delete
 * marks each for delete and drops the item's store object. Loading the store object, building
 * items and preloading the identifier are left abstract.
 */
using System;
using System.Collections.Generic;
namespace FenteNor.Cafe.Model.Serialize
{
    /// <summary>
    /// Saves, loads and deletes the items of one item type; a subclass says where they are kept,
    /// the property serializers registered here move their values.
    /// </summary>
    public abstract class ModelItemSerializer : IModelItemSerializer
    {
        private IModelItemType modelItemType;
        private bool enabled = true;
        private IList<IModelPropertyType> serializedPropertyTypes = new List<IModelPropertyType>();
        //
        protected ModelItemSerializer(IModelItemType modelItemType)
        {
            this.modelItemType = modelItemType;
        }
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        public abstract PersistenceObject LoadPersistenceObject(IModelPropertyInternal parentProperty);
        public abstract object GetCreatePersistenceObject(IModelItemInternal item, bool createIfNull);
        public abstract IModelItem Create(IModelPropertyInternal parentProperty, PersistenceObject persistenceObject);
        public abstract void PreloadIdentifier(IModelItemInternal item, IModelPropertyInternal parentProperty, PersistenceObject persistenceObject);
        public virtual void CreateOrModify(IModelItemInternal item, IModelPropertyInternal parentProperty)
        {
            foreach (IModelPropertyType propertyType in serializedPropertyTypes)
                propertyType.PropertySerializer.Commit(item.GetProperty(propertyType.Id, null));
        }
        public virtual void Delete(IModelItemInternal item, IModelPropertyInternal parentProperty)
        {
            // A disabled serializer or a null item leaves everything untouched.
            if (Enabled && item != null)
            {
                foreach (IModelPropertyType propertyType in serializedPropertyTypes)
                    item.GetProperty(propertyType.Id, null).MarkedForDelete = true;
                item.PersistenceObject = null;
            }
        }
        /// <summary>
        /// Makes the serializer of the item type's property type, stored under sourcePropertyName,
        /// and sets it as that property type's serializer.
        /// </summary>
        protected IModelPropertySerializer AddModelPropertySerializer(string propertyTypeId, string sourcePropertyName, Type propertySerializerType)
        {
            IModelPropertyType propertyType = modelItemType.GetPropertyType(propertyTypeId);
            // The type needs a public constructor taking the property type, name, this serializer
            // and a null item serializer, or CreateInstance throws; an unknown propertyTypeId
            // passes a null property type here and fails on the next line.
            IModelPropertySerializer propertySerializer = (IModelPropertySerializer)Activator.CreateInstance(propertySerializerType, propertyType, sourcePropertyName, this, null);
            propertyType.PropertySerializer = propertySerializer;
            // Adding the same id twice lists it twice, so each save commits it twice.
            serializedPropertyTypes.Add(propertyType);
            return propertySerializer;
        }
    }
}

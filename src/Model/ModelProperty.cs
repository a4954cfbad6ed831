/*
 * A property value with load and change flags: it starts at the type's default, is loaded lazily
 * on first read, and any set marks it loaded and modified. ValueInternal reads and writes the
 * value without either effect, for code that must fill it without it counting as a change.
 */
namespace FenteNor.Cafe.Model
{
    public class ModelProperty : IModelPropertyInternal
    {
        private IModelPropertyType propertyType;
        private IModel parentObject;
        private object value;
        private bool loaded;
        private bool modified;
        private bool neverCommitted;
        private bool markedForDelete;
        //
        public ModelProperty(IModelPropertyType propertyType, IModel parentObject, bool neverCommitted)
        {
            this.propertyType = propertyType;
            this.parentObject = parentObject;
            this.neverCommitted = neverCommitted;
            value = propertyType.DefaultValue;
        }
        public string Id
        {
            get { return propertyType.Id; }
        }
        public IModelPropertyType PropertyType
        {
            get { return propertyType; }
        }
        public IModel ParentObject
        {
            get { return parentObject; }
        }
        /// <summary>
        /// The first read of a stored value loads it through the type's serializer; setting it marks
        /// it modified, and an item set as the value gets this property as its parent.
        /// </summary>
        public object Value
        {
            get
            {
                // The load runs only while the property is unloaded, committed and has a
                // serializer; this getter never sets Loaded, so later reads skip the load only if
                // the serializer sets it.
                if (!loaded && !neverCommitted && propertyType.PropertySerializer != null)
                    propertyType.PropertySerializer.Load(this);
                return value;
            }
            set
            {
                this.value = value;
                // Loaded is set so a later read does not load the stored value over the one just
                // set.
                loaded = true;
                modified = true;
                // Plain values such as strings and integers give null here, so only item values
                // get a parent.
                IModelItemInternal item = value as IModelItemInternal;
                if (item != null)
                    item.ParentObject = this;
            }
        }
        public object ValueInternal
        {
            get { return value; }
            set { this.value = value; }
        }
        public bool Loaded
        {
            get { return loaded; }
            set { loaded = value; }
        }
        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }
        public bool NeverCommitted
        {
            get { return neverCommitted; }
            set { neverCommitted = value; }
        }
        public bool MarkedForDelete
        {
            get { return markedForDelete; }
            set { markedForDelete = value; }
        }
    }
}

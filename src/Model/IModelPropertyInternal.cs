namespace FenteNor.Cafe.Model
{
    public interface IModelPropertyInternal
    {
        string Id { get; }
        IModelPropertyType PropertyType { get; }
        IModel ParentObject { get; }
        object Value { get; set; }
        /// <summary>
        /// The value as it is held, without loading and without marking it modified.
        /// </summary>
        object ValueInternal { get; set; }
        bool Loaded { get; set; }
        bool Modified { get; set; }
        bool NeverCommitted { get; set; }
        bool MarkedForDelete { get; set; }
    }
}

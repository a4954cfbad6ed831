namespace FenteNor.Cafe.Model.Serialize
{
    public interface IModelPropertySerializer
    {
        bool SaveDefaultValue { get; set; }
        /// <summary>
        /// The data type the store keeps the value as; Null keeps the property's own.
        /// </summary>
        DataType SourceDataType { get; set; }
        void Load(IModelPropertyInternal property);
        void Commit(IModelPropertyInternal property);
    }
}

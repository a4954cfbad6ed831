/*
 * Property types carry an id, data type and default, plus a serializer settable after
 * construction.
 */
using FenteNor.Cafe.Model.Serialize;
namespace FenteNor.Cafe.Model
{
    public interface IModelPropertyType
    {
        string Id { get; }
        DataType DataType { get; }
        object DefaultValue { get; }
        IModelPropertySerializer PropertySerializer { get; set; }
    }
}

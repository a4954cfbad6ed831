/*
 * Marker for model items; it adds no members to IModel.
 */
namespace FenteNor.Cafe.Model
{
    public interface IModelItem : IModel
    {
    }
}

namespace FenteNor.Cafe.Model
{
    /// <summary>
    /// What a property belongs to: a model item.
    /// </summary>
    public interface IModel
    {
    }
}

namespace FenteNor.Cafe.Model
{
    /// <summary>
    /// A model, named by the item-valued property types that belong to it.
    /// </summary>
    public class ModelType
    {
        private string name;
        public ModelType(string name)
        {
            this.name = name;
        }
        public string Name
        {
            get { return name; }
        }
    }
}

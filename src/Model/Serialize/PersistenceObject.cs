namespace FenteNor.Cafe.Model.Serialize
{
    /// <summary>
    /// Where a loaded item is kept: the store's root, the object holding its values (inner) and the
    /// object that stands for the item itself (outer).
    /// </summary>
    public class PersistenceObject
    {
        private object rootPersistenceObject;
        private object innerPersistenceObject;
        private object outerPersistenceObject;
        //
        public object RootPersistenceObject
        {
            get { return rootPersistenceObject; }
            set { rootPersistenceObject = value; }
        }
        public object InnerPersistenceObject
        {
            get { return innerPersistenceObject; }
            set { innerPersistenceObject = value; }
        }
        public object OuterPersistenceObject
        {
            get { return outerPersistenceObject; }
            set { outerPersistenceObject = value; }
        }
    }
}

/*
 * Tests how RegistryModelItemSerializer carries a model item to and from a registry key. The
 * constructor builds an item type with an identifier property plus Name, Count and Flag, and hangs
 * it under a Child property of a parent item. It then points a serializer subclass at an Item key
 * below the test's own key. Saving sets values on a fresh item and calls CreateOrModify. Loading
 * calls LoadPersistenceObject and then Create, which yield null when the key is missing.
 */
using System;
using Microsoft.Win32;
using FenteNor.Cafe.Model;
using FenteNor.Cafe.Model.Serialize;
using Xunit;

namespace FenteNor.Cafe.Tests
{
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// Property type id under which a loaded item carries the full path of its registry key, as
        /// ASavedItemLoadsBackWithItsIdentifier checks.
        /// </summary>
        private const string IdentifierId = "C9E7033A-C611-4213-B6E0-3E1B7329C92B";
        private readonly TestRegistryKey key = new TestRegistryKey();
        private readonly ModelItemType itemType = new ModelItemType();
        private readonly IModelPropertyInternal parentProperty;
        private readonly ItemSerializer serializer;

        private class ItemSerializer : RegistryModelItemSerializer
        {
            public ItemSerializer(IModelItemType itemType, string registryKeyFullName)
                : base(itemType, Registry.CurrentUser, registryKeyFullName)
            {
                AddRegistryModelPropertySerializer("Name", "Name");
                AddRegistryModelPropertySerializer("Count", "Count");
                // Flag is Boolean in the model but stored as a registry integer, which gives the
                // DWORD checked in ABooleanKeptAsDwordRoundTrips.
                AddRegistryModelPropertySerializer("Flag", "Flag", null, false, DataType.Integer);
            }
        }

        public ModelTests()
        {
            itemType.PropertyTypes.Add(new ModelPropertyType(IdentifierId, DataType.String, null));
            itemType.PropertyTypes.Add(new ModelPropertyType("Name", DataType.String, "none"));
            itemType.PropertyTypes.Add(new ModelPropertyType("Count", DataType.Integer, 0));
            itemType.PropertyTypes.Add(new ModelPropertyType("Flag", DataType.Boolean, false));
            ModelItemType parentType = new ModelItemType();
            parentType.PropertyTypes.Add(new ModelItemPropertyType("Child", new ModelType("Test"), itemType));
            // The Child property of a throwaway parent instance, through which every save, load
            // and delete here passes.
            parentProperty = ((ModelItem)parentType.CreateInstance(false)).GetProperty("Child", null);
            serializer = new ItemSerializer(itemType, key.FullName + @"\Item");
        }

        public void Dispose()
        {
            key.Dispose();
        }

        private ModelItem SaveNewItem(string name, int count, bool flag)
        {
            ModelItem item = (ModelItem)itemType.CreateInstance(true);
            // The item is attached to the parent property before its values are set and it is
            // saved.
            parentProperty.Value = item;
            item.GetProperty("Name", null).Value = name;
            item.GetProperty("Count", null).Value = count;
            item.GetProperty("Flag", null).Value = flag;
            serializer.CreateOrModify(item, parentProperty);
            return item;
        }

        private ModelItem Load()
        {
            // When LoadPersistenceObject gives null, Create returns null too, so a missing key
            // loads as null.
            return (ModelItem)serializer.Create(parentProperty, serializer.LoadPersistenceObject(parentProperty));
        }

        private static object ValueOf(ModelItem item, string propertyTypeId)
        {
            return item.GetProperty(propertyTypeId, null).Value;
        }

        private RegistryKey OpenItemKey()
        {
            return Registry.CurrentUser.OpenSubKey(key.FullName + @"\Item", true);
        }

        [Fact]
        public void ASavedItemLoadsBackWithItsIdentifier()
        {
            SaveNewItem("first", 3, true);
            ModelItem loaded = Load();
            Assert.Equal("first", ValueOf(loaded, "Name"));
            Assert.Equal(3, ValueOf(loaded, "Count"));
            Assert.Equal(true, ValueOf(loaded, "Flag"));
            // The identifier value is the key path prefixed with HKEY_CURRENT_USER.
            Assert.Equal(@"HKEY_CURRENT_USER\" + key.FullName + @"\Item", ValueOf(loaded, IdentifierId));
        }

        [Fact]
        public void AMissingKeyLoadsAsNullAndAnAbsentValueAsItsDefault()
        {
            Assert.Null(serializer.LoadPersistenceObject(parentProperty));
            Assert.Null(serializer.Create(parentProperty, null));

            // Only Name is written, so Count and Flag fall back to the defaults 0 and false given
            // in the constructor.
            using (RegistryKey itemKey = Registry.CurrentUser.CreateSubKey(key.FullName + @"\Item"))
                itemKey.SetValue("Name", "only a name");
            ModelItem loaded = Load();
            Assert.Equal("only a name", ValueOf(loaded, "Name"));
            Assert.Equal(0, ValueOf(loaded, "Count"));
            Assert.Equal(false, ValueOf(loaded, "Flag"));
        }

        [Fact]
        public void OnlyModifiedOrNeverCommittedValuesAreWritten()
        {
            SaveNewItem("first", 3, false);
            using (RegistryKey itemKey = OpenItemKey())
            {
                string[] valueNames = itemKey.GetValueNames();
                Array.Sort(valueNames);
                // Flag is false, equal to its default, and is still written because the item was
                // never saved before.
                Assert.Equal(new[] { "Count", "Flag", "Name" }, valueNames);
                // Name is removed outside the serializer. After reload only Count changes, so the
                // second save must not write Name back.
                itemKey.DeleteValue("Name");
            }
            ModelItem loaded = Load();
            loaded.GetProperty("Count", null).Value = 4;
            serializer.CreateOrModify(loaded, parentProperty);
            using (RegistryKey itemKey = OpenItemKey())
            {
                Assert.Null(itemKey.GetValue("Name"));
                Assert.Equal(4, itemKey.GetValue("Count"));
            }
        }

        [Fact]
        public void ABooleanKeptAsDwordRoundTrips()
        {
            SaveNewItem("first", 3, true);
            using (RegistryKey itemKey = OpenItemKey())
            {
                // A true Boolean is stored as DWORD 1. A DWORD 0 written directly then loads back
                // as false.
                Assert.Equal(RegistryValueKind.DWord, itemKey.GetValueKind("Flag"));
                Assert.Equal(1, itemKey.GetValue("Flag"));
                itemKey.SetValue("Flag", 0);
            }
            Assert.Equal(false, ValueOf(Load(), "Flag"));
        }

        [Fact]
        public void DeleteRemovesTheKeyUnlessTheItemIsMassDeleted()
        {
            ModelItem item = SaveNewItem("first", 3, true);
            // A mass-deleted item keeps its key. The freshly loaded item below is not marked, so
            // its key is removed.
            item.MarkedForMassDelete = true;
            serializer.Delete(item, parentProperty);
            Assert.NotNull(OpenItemKey());

            item = Load();
            serializer.Delete(item, parentProperty);
            Assert.Null(OpenItemKey());
            // After deletion the item has no persistence object and its properties are marked for
            // delete.
            Assert.Null(item.PersistenceObject);
            Assert.True(item.GetProperty("Name", null).MarkedForDelete);

            // A key with subkeys goes with them; a key that is already gone is no error.
            item = SaveNewItem("second", 1, false);
            using (RegistryKey itemKey = OpenItemKey())
                itemKey.CreateSubKey("Child").Close();
            serializer.Delete(item, parentProperty);
            Assert.Null(OpenItemKey());
            // The key is already gone, and this second call must not throw.
            serializer.Delete(item, parentProperty);
        }

        [Fact]
        public void ADisabledSerializerDoesNothing()
        {
            // While disabled, CreateOrModify writes nothing, LoadPersistenceObject returns null
            // even for an existing key, and Delete leaves the key in place.
            serializer.Enabled = false;
            ModelItem item = SaveNewItem("first", 3, true);
            Assert.Null(OpenItemKey());

            serializer.Enabled = true;
            serializer.CreateOrModify(item, parentProperty);
            serializer.Enabled = false;
            Assert.Null(serializer.LoadPersistenceObject(parentProperty));
            serializer.Delete(item, parentProperty);
            Assert.NotNull(OpenItemKey());
        }
    }
}

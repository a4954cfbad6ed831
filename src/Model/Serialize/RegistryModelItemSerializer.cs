/*
 * Maps model items onto registry keys under a given hive. LoadPersistenceObject opens the item's
 * key and wraps the handle, and Create turns that into a model item whose identifier is preset
 * from the key path. GetCreatePersistenceObject caches the key on the item, creating the key when
 * it cannot be opened. CreateOrModify calls it before the base class runs, so value serializers
 * have a key to write into. Delete removes the whole key tree, and subclasses register value
 * serializers through AddRegistryModelPropertySerializer.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using FenteNor.Cafe.Logging;
using FenteNor.Cafe.Model;
using FenteNor.Cafe.Platform;
using FenteNor.Cafe.Windows;

namespace FenteNor.Cafe.Model.Serialize
{
    public abstract class RegistryModelItemSerializer : ModelItemSerializer
    {
        /// <summary>
        /// Hive that the key name is resolved against, for example Registry.CurrentUser.
        /// </summary>
        private RegistryKey registryHive;
        private string registryKeyFullName;
        //
        public RegistryModelItemSerializer(IModelItemType modelItemType, RegistryKey registryHive, string registryKeyFullName)
            : base(modelItemType)
        {
            RegistryHive = registryHive;
            RegistryKeyFullName = registryKeyFullName;
        }

        #region Load

        /// <summary>
        /// Returns null when the serializer is disabled, the key name is null or the key cannot be
        /// opened; WriteEnter and WriteLeave bracket the call with the same enterId.
        /// </summary>
        public override PersistenceObject LoadPersistenceObject(IModelPropertyInternal parentProperty)
        {
            int enterId = Log.WriteEnter(MethodBase.GetCurrentMethod());
            PersistenceObject loadedPersistenceObject = null;
            if (Enabled)
            {
                string registryKeyFullName = RegistryKeyFullName;
                Log.Write(LogImportance.Medium, "Loading registry key: '" + (registryKeyFullName ?? "") + "'.");
                RegistryKey registryKey = null;
                if (registryKeyFullName != null)
                {
                    try
                    {
                        // Opened writable so values can later be set on the same handle; when
                        // write access is refused with SecurityException, it retries read-only,
                        // which still allows loading.
                        registryKey = RegistryHive.OpenSubKey(registryKeyFullName, true);
                    }
                    catch (System.Security.SecurityException)
                    {
                        Log.Write(LogImportance.Medium, "Using read-only mode.");
                        registryKey = RegistryHive.OpenSubKey(registryKeyFullName, false);
                    }
                }
                if (registryKey != null)
                {
                    ModelItemPropertyType modelItemPropertyType = parentProperty.PropertyType as ModelItemPropertyType;
                    ModelType modelType = modelItemPropertyType.Model;
                    //
                    loadedPersistenceObject = new PersistenceObject();
                    // Root keeps the key path, while inner and outer both hold the one opened
                    // handle; Create and GetCreatePersistenceObject read the outer one.
                    loadedPersistenceObject.RootPersistenceObject = registryKeyFullName;
                    loadedPersistenceObject.InnerPersistenceObject = registryKey;
                    loadedPersistenceObject.OuterPersistenceObject = registryKey;
                }
                else
                    Log.Write(LogImportance.Medium, "Registry key not found: '" + (registryKeyFullName ?? "") + "'.");
            }
            Log.WriteLeave(MethodBase.GetCurrentMethod(), enterId);
            return loadedPersistenceObject;
        }
        /// <summary>
        /// Returns the handle cached in item.PersistenceObject if there is one. Otherwise it loads
        /// the key, or creates it with CreateSubKey when loading yields nothing, and caches the
        /// result on the item so later calls reuse it. Returns null when disabled or when item is
        /// null.
        /// </summary>
        public override object GetCreatePersistenceObject(IModelItemInternal item, bool createIfNull)
        {
            RegistryKey registryKey = null;
            if(Enabled && item!=null)
            {
                registryKey = item.PersistenceObject as RegistryKey;
                if(registryKey==null)
                {
                    IModelPropertyInternal property = item.ParentObject;
                    // parent object
                    PersistenceObject persistenceObject = LoadPersistenceObject(property);
                    if(persistenceObject!=null)
                        registryKey = persistenceObject.OuterPersistenceObject as RegistryKey;
                    else
                        registryKey = RegistryHive.CreateSubKey(RegistryKeyFullName);
                    item.PersistenceObject = registryKey;
                }
            }
            return registryKey;
        }
        public override IModelItem Create(IModelPropertyInternal parentProperty, PersistenceObject persistenceObject)
        {
            IModelItemInternal createdItem = null;
            // Needs an opened key; without one, or when disabled, no item is created and null is
            // returned.
            if(Enabled && persistenceObject!=null&&persistenceObject.OuterPersistenceObject!=null)
            {
                ModelItemPropertyType modelItemPropertyType = parentProperty.PropertyType as ModelItemPropertyType;
                // The parent property's NeverCommitted state is passed on when instantiating the
                // item.
                createdItem = modelItemPropertyType.ItemType.CreateInstance(parentProperty.NeverCommitted) as IModelItemInternal;
                // The key handle becomes the item's persistence object, which
                // RegistrySimpleValuePropertySerializer.Load reads values from.
                createdItem.PersistenceObject = persistenceObject.OuterPersistenceObject;
                //
                PreloadIdentifier(createdItem, parentProperty, persistenceObject);
            }
            return createdItem;
        }
        public override void CreateOrModify(IModelItemInternal item, IModelPropertyInternal parentProperty)
        {
            int enterId = Log.WriteEnter(MethodBase.GetCurrentMethod());
            Log.WriteInput("parentProperty id", parentProperty.Id);
            // The key is opened or created first so that
            // RegistrySimpleValuePropertySerializer.Commit, which writes through
            // item.PersistenceObject, has a key to write to.
            if (Enabled && item != null)
            {
                // ensure parent object(s) exist.
                GetCreatePersistenceObject(item, true);
                //
                base.CreateOrModify(item, parentProperty);
            }
            Log.WriteLeave(MethodBase.GetCurrentMethod(), enterId);
        }
        #endregion

        #region Change
        public override void Delete(IModelItemInternal item, IModelPropertyInternal parentProperty)
        {
            // base.Delete runs first; passing false to DeleteSubKeyTree means a key that is
            // already gone raises no exception.
            base.Delete(item, parentProperty);

            // Items in a mass delete skip the per-item key removal; the key goes with its subkeys.
            if (Enabled && !item.MarkedForMassDelete)
                RegistryHive.DeleteSubKeyTree(RegistryKeyFullName, false);
        }
        /// <summary>
        /// Sets the identifier property, when the item has one, to the full key path including the
        /// hive name, and marks it loaded. For example, Registry.CurrentUser with key Software\A
        /// gives HKEY_CURRENT_USER\Software\A.
        /// </summary>
        public override void PreloadIdentifier(IModelItemInternal item, IModelPropertyInternal parentProperty, PersistenceObject persistenceObject)
        {
            IModelPropertyInternal idProperty = item.GetProperty("C9E7033A-C611-4213-B6E0-3E1B7329C92B", null);
            if (idProperty != null)
            {
                idProperty.ValueInternal = RegistryHive.Name + "\\" + RegistryKeyFullName;
                idProperty.Loaded = true;
            }
        }
        #endregion

        #region Properties
        public RegistryKey RegistryHive
        {
            get { return registryHive; }
            set { registryHive = value; }
        }
        public string RegistryKeyFullName
        {
            get { return registryKeyFullName; }
            set { registryKeyFullName = value; }
        }
        #endregion
        #region IModelPropertySerializer

        /// <summary>
        /// Serializer type used when AddRegistryModelPropertySerializer is given none.
        /// </summary>
        private static readonly Type defaultRegistryValuePropertySerializerType = typeof(RegistrySimpleValuePropertySerializer);
        //
        /// <summary>
        /// Adds a RegistrySimpleValuePropertySerializer to the item type serializer.
        /// </summary>
        protected IModelPropertySerializer AddRegistryModelPropertySerializer(string propertyTypeId, string sourcePropertyName, Type propertySerializerType = null, bool saveDefaultValue = false, DataType registryDataType = DataType.Null)
        {
            if (propertySerializerType == null)
                propertySerializerType = defaultRegistryValuePropertySerializerType;
            IModelPropertySerializer propSerializer = AddModelPropertySerializer(propertyTypeId, sourcePropertyName, propertySerializerType);
            // With the defaults, saveDefaultValue is false and the data type is DataType.Null. The
            // data type becomes SourceDataType, which RegistrySimpleValuePropertySerializer uses
            // when converting to and from the stored value.
            propSerializer.SaveDefaultValue = saveDefaultValue;
            propSerializer.SourceDataType = registryDataType;
            //
            return propSerializer;
        }
        #endregion

    }
}

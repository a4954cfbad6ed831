using Microsoft.Win32;

using FenteNor.Cafe.Model.Serialize;
using FenteNor.Cafe.Logging;

namespace FenteNor.Cafe.Model.Serialize
{
	public abstract partial class RegistryModelItemSerializer : ModelItemSerializer
	{
		/// <summary>
		/// Binds the serializer to one fixed key under the given hive; every item it handles reads,
		/// creates and deletes that same key.
		/// </summary>
		public RegistryModelItemSerializer (IModelItemType modelItemType, RegistryKey registryHive, string registryKeyFullName)
			: base (modelItemType)
		{
			this.RegistryHive = registryHive;
			this.RegistryKeyFullName = registryKeyFullName;	
		}

		/// <summary>
		/// Returns null when disabled, when no key name is set, or when the key does not exist; it
		/// never creates the key.
		/// </summary>
		public override PersistenceObject LoadPersistenceObject (IModelPropertyInternal parentProperty)
		{
			int indent = Log.WriteEnter (System.Reflection.MethodBase.GetCurrentMethod ());

			PersistenceObject persistenceObject = null;
			if (this.Enabled)
			{
				string registryKeyFullName = this.RegistryKeyFullName;
				Log.Write (LogImportance.TEMP_PROGRESS, "Loading registry key: '" + registryKeyFullName + "'.");

				RegistryKey registryKey = null;
				if (registryKeyFullName != null)
				{
					try
					{
						// Asking for write access first lets later saves go through the same
						// handle; a denied request falls back to read-only below.
						registryKey = this.RegistryHive.OpenSubKey (registryKeyFullName, true);
					}
					catch (System.Security.SecurityException)
					{
						// Write access may be denied; fall back to opening the key read-only.
						Log.Write (LogImportance.TEMP_PROGRESS, "Using read-only mode.");
						registryKey = this.RegistryHive.OpenSubKey (registryKeyFullName, false);
					}
				}

				if (registryKey != null)
				{
					ModelItemPropertyType modelItemPropertyType = parentProperty.PropertyType as ModelItemPropertyType;
					IModel model = modelItemPropertyType.Model;

					persistenceObject = new PersistenceObject ();
					// The key name is kept as the root while the opened key serves as both inner
					// and outer object, so callers can read either.
					persistenceObject.RootPersistenceObject = registryKeyFullName;
					persistenceObject.InnerPersistenceObject = registryKey;
					persistenceObject.OuterPersistenceObject = registryKey;
				}
				else
				{
					Log.Write (LogImportance.TEMP_PROGRESS, "Registry key not found: '" + registryKeyFullName + "'.");
				}
			}

			Log.WriteLeave (System.Reflection.MethodBase.GetCurrentMethod (), indent);
			return persistenceObject;
		}

		public override object GetCreatePersistenceObject (IModelItemInternal item, bool createIfNull)
		{
			RegistryKey registryKey = null;
			if (this.Enabled && item != null)
			{
				registryKey = item.PersistenceObject as RegistryKey;
				// A key already cached on the item is reused, so loading or creating happens at
				// most once per item.
				if (registryKey == null)
				{
					IModelPropertyInternal parentProperty = item.ParentObject as IModelPropertyInternal;
					PersistenceObject persistenceObject = this.LoadPersistenceObject (parentProperty);

					if (persistenceObject != null)
					{
						registryKey = persistenceObject.OuterPersistenceObject as RegistryKey;
					}
					else
					{
						string registryKeyFullName = this.RegistryKeyFullName;
						// Reached only when the key could not be opened, so the key is created
						// fresh, which needs write access to the hive.
						registryKey = this.RegistryHive.CreateSubKey (registryKeyFullName);
					}
					item.PersistenceObject = registryKey;
				}
			}

			return registryKey;
		}

		public override IModelItem Create (IModelPropertyInternal parentProperty, PersistenceObject persistenceObject)
		{
			IModelItemInternal modelItemInternal = null;
			if (this.Enabled && persistenceObject != null && persistenceObject.OuterPersistenceObject != null)
			{
				ModelItemPropertyType modelItemPropertyType = parentProperty.PropertyType as ModelItemPropertyType;
				modelItemInternal = modelItemPropertyType.ItemType.CreateInstance (parentProperty.NeverCommitted) as IModelItemInternal;
				modelItemInternal.PersistenceObject = persistenceObject.OuterPersistenceObject;
				this.PreloadIdentifier (modelItemInternal, parentProperty, persistenceObject);
			}

			return modelItemInternal;
		}

		public override void CreateOrModify (IModelItemInternal item, IModelPropertyInternal parentProperty)
		{
			int indent = Log.WriteEnter (System.Reflection.MethodBase.GetCurrentMethod ());
			Log.WriteInput ("parentProperty id", parentProperty.Id, true, true);
			if (this.Enabled && item != null)
			{
				IModelPropertySerializer modelPropertySerializer = parentProperty.PropertyType.PropertySerializer;
				IModelItem parentObject = parentProperty.ParentObject;

				// The key must exist and be cached on the item before the base class writes its
				// properties into it.
				this.GetCreatePersistenceObject (item, true);
				base.CreateOrModify (item, parentProperty);
			}
			Log.WriteLeave (System.Reflection.MethodBase.GetCurrentMethod (), indent);
		}

		public override void Delete (IModelItemInternal item, IModelPropertyInternal parentProperty)
		{
			base.Delete (item, parentProperty);

			// Items removed in a mass delete keep their key; only a single delete removes it, and
			// that happens after the base delete.
			if (this.Enabled && !item.MarkedForMassDelete)
			{
				this.RegistryHive.DeleteSubKey (this.RegistryKeyFullName);
			}
		}

		public RegistryKey RegistryHive {
			get { return this.registryHive; }
			set { this.registryHive = value;  }
		}

		public string RegistryKeyFullName {
			get { return this.registryKeyFullName; }
			set { this.registryKeyFullName = value; }
		}
	}
}

/*
 * Loads and commits one model property as a single named value on the registry key that the parent
 * item holds as its persistence object. Values are converted between the stored object and the
 * property's native data type, with SourceDataType as the stored type.
 */
using System;
using Microsoft.Win32;
using FenteNor.Cafe.Logging;
using FenteNor.Cafe.Model;
using FenteNor.Cafe.Platform;
using FenteNor.Cafe.DataTypes;

namespace FenteNor.Cafe.Model.Serialize
{
	//*****************************************************************************
    public class RegistrySimpleValuePropertySerializer : AbstractModelPropertySerializer
    {
        //
        #region Constructors
        public RegistrySimpleValuePropertySerializer(IModelPropertyType propertyType, string persistenceName, IModelItemSerializer parentItemSerializer, IModelItemSerializer itemSerializer)
            : base(propertyType, persistenceName, parentItemSerializer, itemSerializer)
        {
        }
        #endregion
        #region Load/Commit
        /// <summary>
        /// A missing value yields the property type's default, which then goes through the same
        /// conversion; with no key at all, the default is used unconverted. Either way the property
        /// ends up loaded and unmodified.
        /// </summary>
        public override void Load(IModelPropertyInternal property)
        {
            IModelItemInternal item = property.ParentObject as IModelItemInternal;
            RegistryKey registryKey = item.PersistenceObject as RegistryKey;
            if (registryKey != null)
            {
                object regValue = registryKey.GetValue(PersistenceName, property.PropertyType.DefaultValue);
                property.ValueInternal = CafeConvert.ToTechnicalDataType(regValue, TechnicalDataType.Object, TechnicalDataType.Native, SourceDataType, property.PropertyType.DataType);
            }
            else
                property.ValueInternal = property.PropertyType.DefaultValue;
            property.Loaded = true;
            property.Modified = false;
        }
        public override void Commit(IModelPropertyInternal property)
        {
            // Writes only properties that are modified or never committed. The item must already
            // hold a key, which RegistryModelItemSerializer.CreateOrModify ensures.
            if(property.Modified||property.NeverCommitted)
            {
                IModelItemInternal item = property.ParentObject as IModelItemInternal;
                RegistryKey registryKey = item.PersistenceObject as RegistryKey;

				object regValue = CafeConvert.ToTechnicalDataType(property.Value, TechnicalDataType.Native, TechnicalDataType.Object, property.PropertyType.DataType, SourceDataType);
                // Without an explicit kind, SetValue picks the registry type from the converted
                // object's .NET type: an int becomes a DWORD, and a string becomes a string value.
                registryKey.SetValue(PersistenceName, regValue);
                property.Modified = false;
                property.NeverCommitted = false;
                property.MarkedForDelete=false;
            }
        }
		#endregion
    }
}

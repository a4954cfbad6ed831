using Microsoft.Win32;

using FenteNor.Cafe.Model.Serialize;
using FenteNor.Cafe.Logging;

namespace FenteNor.Cafe.Model.Serialize
{
	/// <summary>
	/// Adds nothing to the base serializer; it only passes the property type, persistence name and
	/// both item serializers through.
	/// </summary>
	public class RegistrySimpleValuePropertySerializer : AbstractModelPropertySerializer
	{
		public RegistrySimpleValuePropertySerializer (IModelPropertyType propertyType, string persistenceName, IModelItemSerializer parentItemSerializer, IModelItemSerializer itemSerializer)
			: base (propertyType, persistenceName, parentItemSerializer, itemSerializer)
		{
		}
	}
}

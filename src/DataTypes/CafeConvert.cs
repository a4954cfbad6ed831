using System;
using System.Globalization;
using FenteNor.Cafe.Model;
namespace FenteNor.Cafe.DataTypes
{
    public static class CafeConvert
    {
        /// <summary>
        /// Converts a value from one form and data type to another; a Null data type on one side
        /// takes the other side's. For string, integer and boolean both forms hold the same .NET
        /// types (string, int, bool), so the value takes the .NET type of the target data type.
        /// </summary>
        public static object ToTechnicalDataType(object value, TechnicalDataType fromTechnicalDataType, TechnicalDataType toTechnicalDataType, DataType fromDataType, DataType toDataType)
        {
            if (toDataType == DataType.Null)
                toDataType = fromDataType;
            if (value == null)
                return null;
            switch (toDataType)
            {
                case DataType.String:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                case DataType.Integer:
                    return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case DataType.Boolean:
                    return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                default:
                    return value;
            }
        }
    }
}

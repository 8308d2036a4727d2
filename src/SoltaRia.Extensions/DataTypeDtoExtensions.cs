/*
 * Matches a DataTypeDTO's numeric code against a DataType enum value, treating a null DTO as no
 * match.
 */
using SoltaRia.Dto;
using SoltaRia.Data.Himsa;

namespace SoltaRia.Extensions
{
    internal static class DataTypeDtoExtensions
    {
        internal static bool IsDataType(this DataTypeDTO datatype, DataType datatypeenum)
        {
            if (datatype is null)
            {
                return false;
            }

            return datatype.Code == (int)datatypeenum;
        }
    }
}

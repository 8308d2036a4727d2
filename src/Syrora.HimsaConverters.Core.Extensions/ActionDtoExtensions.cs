/*
 * ConvertTo asks an action's own Convert delegate for a target format and rebuilds the action
 * around the result.
 */
namespace Syrora.HimsaConverters.Core.Extensions
{
    using Syrora.HimsaConverters.Core.Data;

    public static class ActionDtoExtensions {
        public static ActionDto ConvertTo(this ActionDto action, short format) {
            // DataType and Convert must be non-null, or a NullReferenceException is thrown here or
            // on the next line.
            var conversionInput = new ActionConversionDto(action.ActionId, action.DataType.Code, action.DataType.Format, action.DataType.FormatExt, action.PublicData);
            var converted = action.Convert(conversionInput, format);
            // A null result from the delegate means no conversion and is passed on as null.
            if (converted == null) {
                return null;
            }

            // Only the data type and public bytes come from the result; ReferencedActions is not
            // carried over and stays null.
            return new ActionDto(action.NoahModuleId, action.ActionId, action.ActionGuid, new DataTypeDto(converted.Code, converted.Format, converted.FormatExt), converted.PublicData, action.PrivateData, action.ActionGroup, action.CreateDate, action.LastModifyDate, action.Description) { Convert = action.Convert };
        }
    }
}

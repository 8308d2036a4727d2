/*
 * Builds ActionDto instances in two forms: a shallow one with no public or private payload and no
 * converter, and a heavy one that carries both byte payloads plus the Convert delegate used by
 * ConvertTo.
 */
namespace Syrora.HimsaConverters.Core.Data.Factories
{
    using System;

    public static class ActionDtoFactory {
        /// <summary>
        /// Convert stays null here, so ConvertTo must not be called on a shallow action; named
        /// arguments keep actionGroup and createData from being swapped.
        /// </summary>
        public static ActionDto CreateShallow(int noahModuleId, int actionId, Guid actionGuid, DataTypeDto dataType, DateTime actionGroup, DateTime createData, DateTime lastModifyDate, string description) {
            return new ActionDto(noahModuleId, actionId, actionGuid, dataType, publicData: null, privateData: null, actionGroup: actionGroup, createData: createData, lastModifyDate: lastModifyDate, description: description);
        }

        public static ActionDto CreateHeavy(int noahModuleId, int actionId, Guid actionGuid, DataTypeDto dataType, byte[] publicData, byte[] privateData, DateTime actionGroup, DateTime createData, DateTime lastModifyDate, string description, Func<ActionConversionDto, short, ActionConversionDto> convertData) {
            return new ActionDto(noahModuleId, actionId, actionGuid, dataType, publicData, privateData, actionGroup, createData, lastModifyDate, description) { Convert = convertData };
        }
    }
}

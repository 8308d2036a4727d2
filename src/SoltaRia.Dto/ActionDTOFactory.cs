/*
 * Public ways to build an ActionDTO, whose constructors are internal. A shallow action carries
 * only identity, data type, dates and description. A full action adds the payloads and a
 * conversion delegate.
 */
namespace SoltaRia.Dto
{
    using System;
    using Syrora.HimsaConverters.Core.Data;

    public static class ActionDTOFactory
    {
        public static ActionDTO CreateShallow(int noahModuleId, Guid actionGuid, DataTypeDTO dataType, DateTime createDate, DateTime actionGroup, DateTime lastModifyDate, string description)
        {
            // With actionId -1 and null payloads, callers of a shallow action cannot rely on
            // ActionId, PublicData or PrivateData.
            int actionId = -1;
            byte[] privateData = null;
            byte[] publicData = null;

            return new ActionDTO(noahModuleId, actionId, actionGuid, dataType, publicData, privateData, createDate, actionGroup, lastModifyDate, description);
        }

        public static ActionDTO CreateFull(
            int noahModuleId,
            int actionId,
            Guid actionGuid,
            DataTypeDTO dataType,
            byte[] publicData,
            byte[] privateData,
            DateTime createDate,
            DateTime actionGroup,
            DateTime lastModifyDate,
            string description,
            Func<ActionConversionDto, short, ActionConversionDto> convertDataFunc)
        {
            // Convert is set by an object initializer because no constructor takes it.
            // CreateShallow leaves it null.
            return new ActionDTO(
                noahModuleId,
                actionId,
                actionGuid,
                dataType,
                publicData,
                privateData,
                createDate,
                actionGroup,
                lastModifyDate,
                description)
            { Convert = convertDataFunc };
        }
    }
}

/*
 * Converts actions between the Noah database form (INoahXAction) and the ActionDTO form used by
 * the session converter, and formats DTOs for logs. Reading goes from INoahXAction to ActionDTO,
 * with a format-conversion callback attached to each DTO. Writing copies ActionDTO content onto a
 * Noah action that the caller has already created. IsSupportedJournal picks out the report action
 * that belongs to a given module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDAVEX.Database.NoahDatabaseNext;
using SoltaRia.Dto;
using ZALNERO.Common.CommonTools.CollectionTools;
using Syrora.HimsaConverters.Core.Data;
using MimeRen.SessionsFactoryEx.EnumEx;

namespace MimeRen.SessionsFactoryEx.Helpers
{
    static class ActionDtoExtensions
    {
        /// <summary>
        /// Converts eagerly with ToList, so each action is read once at call time. A null or empty
        /// input yields a new empty list, not null.
        /// </summary>
        internal static IEnumerable<ActionDTO> SwitchDomain(this IEnumerable<INoahXAction> actions,
            Func<ActionConversionDto, short, ActionConversionDto> converterMethod)
        {
            if (actions.IsNullOrEmpty())
            {
                return new List<ActionDTO>();
            }

            return actions.Select(action => action.SwitchDomain(converterMethod)).ToList();
        }

        /// <summary>
        /// Copies every field of the Noah action into a full DTO, casting PublicData and
        /// PrivateData to byte arrays. The converterMethod goes to the factory along with the data,
        /// which is how NoahActionConverter reaches the converter.
        /// </summary>
        internal static ActionDTO SwitchDomain(this INoahXAction action, Func<ActionConversionDto, short, ActionConversionDto> converterMethod)
        {
            var dto = ActionDTOFactory.CreateFull(
                action.ModuleID,
                action.ID,
                action.ActionGuid,
                new DataTypeDTO(action.DataType.Code, action.DataType.Format, action.DataType.FormatExt),
                (byte[]) action.PublicData,
                (byte[]) action.PrivateData,
                action.CreateDate,
                action.ActionGroup,
                action.LastModifiedDate,
                action.Description,
                converterMethod);

            return dto;
        }

        /// <summary>
        /// Writes the payloads, group, data type and description onto a destination supplied by the
        /// caller, usually a fresh moduleServer.CreateAction(). ID, GUID and dates are not copied.
        /// It returns the same destination so calls can chain.
        /// </summary>
        internal static INoahXAction SwitchDomain(this ActionDTO action, INoahXAction destination)
        {
            destination.PrivateData = action.PrivateData;
            destination.PublicData = action.PublicData;
            destination.ActionGroup = action.ActionGroup;
            destination.DataType.Code = action.DataType.Code;
            destination.DataType.Format = action.DataType.Format;
            destination.DataType.FormatExt = action.DataType.FormatExt;
            destination.Description = action.Description;

            return destination;
        }

        /// <summary>
        /// True only for a report action whose FormatExt equals the module's value. For example, a
        /// report DTO with FormatExt equal to (int)FormatExtModuleIdTypes.TEOAE matches when asked
        /// with TEOAE.
        /// </summary>
        internal static bool IsSupportedJournal(this ActionDTO action, FormatExtModuleIdTypes formatExtModuleIdTypes)
        {
            return action.DataType.Code == (short)DataType.Report && action.DataType.FormatExt == (int) formatExtModuleIdTypes;
        }

        /// <summary>
        /// The data type code is cast to HimsaDataTypeForLogging, so a defined code prints as its
        /// enum name instead of a bare number.
        /// </summary>
        internal static string ToLogInfo(this ActionDTO action)
        {
            if (action == null)
            {
                return "null";
            }

            return $"GroupId={action?.ActionGroup}, {(HimsaDataTypeForLogging) action?.DataType?.Code}, Format={action?.DataType?.Format}, FormatExt={action?.DataType?.FormatExt}";
        }
    }
}

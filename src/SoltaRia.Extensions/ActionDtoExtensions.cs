/*
 * Filters, picks and groups ActionDTO sequences by data type code, format extension, module id and
 * modification date. The sequence helpers are built on the per-action predicates: Only uses
 * IsDataType, OnlyFromSuite uses IsFromSuite, and the IsSupported checks pair the module-id test
 * with the format-aware IsDataType overload.
 */
using SoltaRia.Dto;
using SoltaRia.Data.Himsa;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs;
using SoltaRia.DependenciesCloned.CommonTools.CollectionTools;
using SoltaRia.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoltaRia.Extensions
{
    internal static class ActionDtoExtensions
    {
        internal static bool Contains(this IEnumerable<ActionDTO> actions, params DataType[] dataType)
        {
            if (actions.IsNullOrEmpty() || dataType.IsNullOrEmpty())
            {
                return false;
            }

            // Compares each enum's numeric value with the action's code directly.
            return actions.Any(action => dataType.Any(dt => (int)dt == action.DataType.Code));
        }

        internal static IEnumerable<ActionDTO> Only(this IEnumerable<ActionDTO> actions, params DataType[] dataType)
        {
            // Lazy, unlike OnlyManufacturedByEvrovex and OnlyFromSuite, which build a list at
            // once.
            return actions.Where(action => dataType.Any(action.IsDataType));
        }

        internal static IEnumerable<ActionDTO> OnlyAsLastModified(this IEnumerable<ActionDTO> actions, params DataType[] dataTypes)
        {
            var result = new List<ActionDTO>();

            // Gives one result per requested data type that has any match, in the order given; a
            // type listed twice appears twice.
            foreach (var dataType in dataTypes)
            {
                var lastModified = Only(actions, dataType).LastModified();
                if (lastModified.IsNotNull())
                {
                    result.Add(lastModified);
                }
            }

            return result;
        }

        internal static IEnumerable<ActionDTO> OnlyManufacturedByEvrovex(this IEnumerable<ActionDTO> actions)
        {
            return actions.Where(IsManufacturedByEvrovex).ToList();
        }

        internal static IEnumerable<ActionDTO> OnlyFromSuite(this IEnumerable<ActionDTO> actions, params HimsaModuleIdentification[] supportedIds)
        {
            return actions.Where(action => action.IsFromSuite(supportedIds)).ToList();
        }

        internal static ActionDTO LastModified(this IEnumerable<ActionDTO> actions)
        {
            // OrderBy is stable, so among equal LastModifyDate values the one latest in input
            // order wins; null or empty input gives null.
            return actions?.OrderBy(action => action.LastModifyDate).LastOrDefault();
        }

        internal static bool IsDataType(this ActionDTO action, DataType datatype)
        {
            return action?.DataType?.Code is not null && action.DataType.IsDataType(datatype);
        }

        /// <summary>
        /// Like the one-argument overload, but FormatExt must also be set and equal the numeric
        /// value of formatExtModuleId.
        /// </summary>
        internal static bool IsDataType(this ActionDTO action, DataType datatype, FormatExtModuleIdTypes formatExtModuleId)
        {
            return action?.DataType?.Code is not null
                && action.DataType?.FormatExt is not null
                && action.DataType.IsDataType(datatype)
                && action.DataType.FormatExt == (int)formatExtModuleId;
        }

        internal static bool IsFromSuite(this ActionDTO action, params HimsaModuleIdentification[] supportedIds)
        {
            // False for a null action or no supported ids; otherwise NoahModuleId must equal one
            // id's numeric value.
            return !supportedIds.IsNullOrEmpty() && action != null && supportedIds.Any(id => (int) id == action.NoahModuleId);
        }

        internal static bool IsStandardFormat(this ActionDTO action)
        {
            // Both Code and FormatExt must be set before Format is checked against zero.
            if (action?.DataType?.Code is not null && action.DataType?.FormatExt is not null)
            {
                return (int?)action?.DataType?.Format != 0;
            }

            return false;
        }
        
        internal static bool IsManufacturedByEvrovex(this ActionDTO action)
        {
            // Tests the bits above the low 16 of NoahModuleId, e.g. 22 * 65536 + 5 = 1441797
            // shifts to 22.
            return action.NoahModuleId >> 16 == 22;
        }

        internal static bool IsSupportedJournalEntry(this ActionDTO action, FormatExtModuleIdTypes formatExtensionModuleId)
        {
            return action.IsManufacturedByEvrovex() && action.IsDataType(DataType.dtc_JournalEntry, formatExtensionModuleId);
        }

        internal static bool IsSupportedQAEntry(this ActionDTO action, FormatExtModuleIdTypes formatExtensionModuleId)
        {
            return action.IsManufacturedByEvrovex() && action.IsDataType(DataType.dtc_OtherInformation, formatExtensionModuleId);
        }

        internal static bool IsSupportedTinnitusEntry(this ActionDTO action, FormatExtModuleIdTypes formatExtensionModuleId)
        {
            return action.IsManufacturedByEvrovex() && action.IsDataType(DataType.dtc_Tinnitus, formatExtensionModuleId);
        }

        internal static IEnumerable<IEnumerable<ActionDTO>> GroupActions(this IEnumerable<ActionDTO> actions)
        {
            var actionGroupSets = new List<IEnumerable<ActionDTO>>();
            // Each distinct ActionGroup value becomes one group ordered by data type code, and
            // values whose year is 1899 are skipped; the full sequence is scanned again for each
            // group.
            foreach (var actionGroupDate in actions.Select(x => x.ActionGroup).Distinct().ToList())
            {
                if (actionGroupDate.Year != 1899)
                {
                    var actionDtos = actions.Where(d => d.ActionGroup.Equals(actionGroupDate)).OrderBy(d => d.DataType.Code).ToList();
                    actionGroupSets.Add(actionDtos);
                }
            }

            return actionGroupSets;
        }
    }
}

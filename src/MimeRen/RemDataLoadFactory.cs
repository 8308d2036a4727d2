/*
 * Chooses the IRemDataLoad that turns a pair of REM ear actions into XML, judging by their module
 * IDs, data format and format extension. The checks run in a fixed order. The REM 4.4 module wins
 * first. REM 4.5 modules with format 200 then pick the Ext5 or Ext6 loaders, and REM 4.5 modules
 * with format 502 pick the private-blob loaders. A null action passes every module check, and a
 * pair that matches no branch gets null, which the caller has to handle.
 */
using System;
using SELDAVEX.Database.NoahDatabaseNext;
using MimeRen.Extensions;

namespace MimeRen
{
    internal static class RemDataLoadFactory
    {
        internal static IRemDataLoad Create(INoahXAction actionA, INoahXAction actionB, INoahXModuleInterface moduleServer)
        {
            //  Special case old Rem measurement published in Noah4 in 440 SofTwin
            if (IsNullOrEvrovexREM440(actionA) && IsNullOrEvrovexREM440(actionB))
            {
                return new ActionAnEvrovexREM440();
            }

            //  Old Rem measurement published in Noah4 in 450 SofTwin
            if (IsNullOrEvrovexREM450(actionA) && IsNullOrEvrovexREM450(actionB) &&
                IsDataFormat(200, actionA, actionB))
            {
                // && binds tighter than ||, so this reads (A Ext5 and B Ext5) or (A Ext1 and B
                // Ext1); Ext1 data goes to the same loader as Ext5.
                if (actionA.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt5) &&
                    actionB.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt5) ||
                    actionA.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt1) &&
                     actionB.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt1))
                {
                    return new ActionAnEvrovexREM450Ext5();
                }

                if (actionA.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt6) &&
                    actionB.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt6))
                {
                    return new ActionAnEvrovexREM450Ext6();
                }
            }

            //  New Rem measurement published in Noah4 in 500+ SofTwin
            if (IsNullOrEvrovexREM450(actionA) && IsNullOrEvrovexREM450(actionB) &&
                IsDataFormat(502, actionA, actionB))
            {
                if (actionA.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt5) &&
                    actionB.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt5) ||
                    actionA.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt1) &&
                     actionB.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt1))
                {
                    return new ActionAnEvrovexREM450PrivateBlobExt5();
                }
                else if (actionA.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt6) &&
                    actionB.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt6))
                {
                    return new ActionAnEvrovexREM450PrivateBlobExt6();
                }
            }

            return null;
        }
        
        private static bool IsDataFormat(int format, INoahXAction actionA, INoahXAction actionB)
        {
            // actionA must carry the format: a null actionA yields a null format and fails, while
            // a null actionB is let through.
            if (!IsDataFormat(format, actionA))
            {
                return false;
            }

            if (actionB != null && !IsDataFormat(format, actionB))
            {
                return false;
            }

            return true;
        }

        private static bool IsDataFormat(int format, INoahXAction action)
        {
            // Null-conditional access gives null when the action or its DataType is missing, and a
            // null int? never equals an int, so such actions fail the check.
            int? actData = action?.DataType?.Format;
            return actData == Convert.ToInt32(format);
        }

        private static bool IsNullOrEvrovexREM440(INoahXAction action)
        {
            if (action == null)
            {
                return true;
            }

            return action.ModuleID == 1441808; //Evrovex REM 4.4
        }

        private static bool IsNullOrEvrovexREM450(INoahXAction action)
        {
            if (action == null)
            {
                return true;
            }

            return action.ModuleID == 1441815 ||    //  Evrovex REM 4.5 icClient
                   action.ModuleID == 1441824 ||    //  Evrovex REM 4.5 SimpleOne
                   action.ModuleID == 1441830;      //  Evrovex REM 4.5 HODS
        }
    }
}

/*
 * Picks the AUD load strategy for a module id. One id selects the format-440 loader and six ids
 * select the format-450 loader. Every other id, unknown ones included, gets the generic
 * third-party loader, and each call builds a new instance.
 */
using SoltaRia.Dto;

namespace SoltaRia.Data.Converters.Aud.LoadStrategies
{
    internal static class AudDataLoadFactory
    {
        private static bool IsActionAnEvrovexAC440(int noahModuleId)
        {
            return noahModuleId == 1441807;
        }

        private static bool IsActionAnEvrovexAC450(int noahModuleId)
        {
            switch (noahModuleId)
            {
                case 1441815:
                case 1441817:
                case 1441824:
                case 1441830:
                case 1441844:
                case 1441846:
                    return true;
                default:
                    return false;
            }
        }

        internal static IDataCategoryLoad Create(int noahModuleId)
        {
            if (IsActionAnEvrovexAC440(noahModuleId))
            {
                return new ActionAnEvrovexAC440();
            }

            if (IsActionAnEvrovexAC450(noahModuleId))
            {
                return new ActionAnEvrovexAC450();
            }

            return new Action3rdParty();
        }
    }
}

/*
 * Declares enums for assertion conditions, collection access, and implicit-use kinds and targets;
 * the three [Flags] enums are bit sets, so one value can hold several members at once.
 */
using System;

namespace ZALNERO.AUD.SettingsData.Annotations
{
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3,
    }

    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// 6 is 2 | 4, so this value includes the ModifyExistingContent bit plus bit 4, which has
        /// no named member.
        /// </summary>
        UpdatedContent = 6,
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Evaluates to 1 | 2 | 4 = 7, leaving out InstantiatedNoFixedConstructorSignature (8).
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members,
    }
}

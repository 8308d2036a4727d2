/*
 * Declares two bit-flag enums, so a single value can carry several implicit-use kinds or several
 * targets combined.
 */
using System;
// ReSharper disable InheritdocConsiderUsage
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global

namespace ZALNERO.REM.SettingsData.Annotations {

	[Flags]
	public enum ImplicitUseKindFlags
	{
		/// <summary>
		/// Default is 1|2|4 = 7, so it leaves out the flag with value 8.
		/// </summary>
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
		Access = 1,
		Assign = 2,
		InstantiatedWithFixedConstructorSignature = 4,
		InstantiatedNoFixedConstructorSignature = 8
	}

	[Flags]
	public enum ImplicitUseTargetFlags
	{
		Default = Itself,
		Itself = 1,
		Members = 2,
		WithMembers = Itself | Members
	}
}

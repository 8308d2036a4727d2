/*
 * Holds the build's version, branch and commit identifiers as static string fields. Each field is
 * a fixed literal, and no field is computed from another.
 */
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// ExcludeFromCodeCoverage keeps this class out of code coverage results.
/// </summary>
[ExcludeFromCodeCoverage]
internal static class VersionInformation
{
            public static string Major = "0";
        public static string Minor = "1";
        public static string Patch = "18";
        public static string PreReleaseTag = "";
        public static string PreReleaseTagWithDash = "";
        public static string PreReleaseLabel = "";
        public static string PreReleaseLabelWithDash = "";
        public static string PreReleaseNumber = "";
        public static string WeightedPreReleaseNumber = "60000";
        public static string BuildMetaData = "";
        public static string BuildMetaDataPadded = "";
        public static string FullBuildMetaData = "Branch.master.Sha.f9a95ee7bccaef063996597418067720dd3003c3";
        /// <summary>
        /// This field, SemVer, AssemblySemVer and the other combined forms repeat Major, Minor and
        /// Patch as separate literals. Editing Major alone leaves them unchanged.
        /// </summary>
        public static string MajorMinorPatch = "0.1.18";
        public static string SemVer = "0.1.18";
        public static string LegacySemVer = "0.1.18";
        public static string LegacySemVerPadded = "0.1.18";
        /// <summary>
        /// The assembly forms add a fourth part, 0, to the three-part version.
        /// </summary>
        public static string AssemblySemVer = "0.1.18.0";
        public static string AssemblySemFileVer = "0.1.18.0";
        public static string FullSemVer = "0.1.18";
        public static string InformationalVersion = "0.1.18";
        public static string BranchName = "master";
        public static string EscapedBranchName = "master";
        public static string Sha = "f9a95ee7bccaef063996597418067720dd3003c3";
        /// <summary>
        /// Holds the first seven characters of Sha.
        /// </summary>
        public static string ShortSha = "f9a95ee";
        public static string NuGetVersionV2 = "0.1.18";
        public static string NuGetVersion = "0.1.18";
        public static string NuGetPreReleaseTagV2 = "";
        public static string NuGetPreReleaseTag = "";
        public static string VersionSourceSha = "f9a95ee7bccaef063996597418067720dd3003c3";
        public static string CommitsSinceVersionSource = "0";
        /// <summary>
        /// Holds CommitsSinceVersionSource left-padded with zeros to four digits, so "0" becomes
        /// "0000".
        /// </summary>
        public static string CommitsSinceVersionSourcePadded = "0000";
        public static string UncommittedChanges = "0";
        public static string CommitDate = "2023-10-12";
}

/*
 * Exposes the set of impedance-test print elements to the print wizard under the Session category.
 * Printables lists the element types offered. Create makes an element of a requested type, either
 * bare or filled with the sessions and examiner text held by this object. Callers set
 * CurrentSessions and SortedSessions before asking for filled elements. Any new element type must
 * be added to Printables and to both branches of Create.
 */
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.PrintWizard;
using System;
using System.Linq;

namespace ZALNERO.IMP.ImpTestUIPrint
{
	public class PrintElements : IPrintableList
	{
		#region IPrintableListMembers

    Category IPrintableList.Category
		{
			get { return Category.Session; }
		}

    IPrintable IPrintableList.Create(Type type, bool doNotInitializeUnnessarely)
		{
			// The bare branch calls parameterless constructors, and the examiner element gets an
			// empty string. No session data or examiner lookup is touched.
			if (doNotInitializeUnnessarely)
			{
				if (type == typeof(PrintUITymp)) return new PrintUITymp();
				if (type == typeof(PrintUIReflex)) return new PrintUIReflex();
				if (type == typeof(PrintUIDecay)) return new PrintUIDecay();
				if (type == typeof(PrintUILatency)) return new PrintUILatency();
        if (type == typeof(PrintUIETFNonPerforated)) return new PrintUIETFNonPerforated();
        if (type == typeof(PrintUIETFPerforated)) return new PrintUIETFPerforated();
        if (type == typeof(PrintUIETFTube)) return new PrintUIETFTube();
        if (type == typeof(PrintUIReport)) return new PrintUIReport();
        if (type == typeof(PrintUIWideBandAbsorbance)) return new PrintUIWideBandAbsorbance();
        if (type == typeof(PrintUIWideBandAbsorbanceExamples)) return new PrintUIWideBandAbsorbanceExamples();
        if (type == typeof(PrintUIWideBandTymp3D)) return new PrintUIWideBandTymp3D();
        if (type == typeof(PrintUIWideBandTympTripleTymp)) return new PrintUIWideBandTympTripleTymp();
        if (type == typeof(PrintUIWideBandTympDualAbsorbance)) return new PrintUIWideBandTympDualAbsorbance();
        if (type == typeof(PrintUIExaminer)) return new PrintUIExaminer("");
      }
			else
			{
				// Data elements receive SortedSessions, while the examiner text comes from
				// CurrentSessions through GetExaminer. A null SortedSessions is passed on
				// unchanged.
				if (type == typeof(PrintUITymp)) return new PrintUITymp(this.SortedSessions);
				if (type == typeof(PrintUIReflex)) return new PrintUIReflex(this.SortedSessions);
				if (type == typeof(PrintUIDecay)) return new PrintUIDecay(this.SortedSessions);
        if (type == typeof(PrintUILatency)) return new PrintUILatency(this.SortedSessions);
        if (type == typeof(PrintUIETFNonPerforated)) return new PrintUIETFNonPerforated(this.SortedSessions);
        if (type == typeof(PrintUIETFPerforated)) return new PrintUIETFPerforated(this.SortedSessions);
        if (type == typeof(PrintUIETFTube)) return new PrintUIETFTube(this.SortedSessions);
        if (type == typeof(PrintUIReport)) return new PrintUIReport(this.SortedSessions);
        if (type == typeof(PrintUIWideBandAbsorbance)) return new PrintUIWideBandAbsorbance(this.SortedSessions);
        if (type == typeof(PrintUIWideBandAbsorbanceExamples)) return new PrintUIWideBandAbsorbanceExamples(this.SortedSessions);
        if (type == typeof(PrintUIWideBandTymp3D)) return new PrintUIWideBandTymp3D(this.SortedSessions);
        if (type == typeof(PrintUIWideBandTympTripleTymp)) return new PrintUIWideBandTympTripleTymp(this.SortedSessions);
        if (type == typeof(PrintUIWideBandTympDualAbsorbance)) return new PrintUIWideBandTympDualAbsorbance(this.SortedSessions);
        if (type == typeof(PrintUIExaminer)) return new PrintUIExaminer(GetExaminer());
      }

			// A type not listed above gives null instead of throwing, so callers must check the
			// result.
			return null;
		}

    public ISession[] CurrentSessions { get; set; }
    public ISession[] SortedSessions { get; set; }
    public IDatabase Database { get; set; }

		/// <summary>
		/// All Printable Types this list contains.
		/// </summary>
		System.Type[] IPrintableList.Printables
		{
			get
			{
				// This array and both branches of Create have to name the same types. A type
				// listed here but missing from Create would come back as null.
				return new Type[] { typeof(PrintUITymp), typeof(PrintUIReflex), typeof(PrintUIDecay),
              typeof(PrintUILatency),
              typeof(PrintUIETFNonPerforated), typeof(PrintUIETFPerforated), typeof(PrintUIETFTube), typeof(PrintUIReport),
              typeof(PrintUIWideBandAbsorbance), typeof(PrintUIWideBandAbsorbanceExamples), typeof(PrintUIWideBandTymp3D), typeof(PrintUIWideBandTympTripleTymp),
              typeof(PrintUIWideBandTympDualAbsorbance),
              typeof(PrintUIExaminer)};
			}
		}

    public string GetExaminer()
		{
      // The localized examiner label plus ": " is always returned, even when no name is found.
      string examiner = ImpCommon.Properties.Resources.textExaminer + ": ";

      // Takes the first Diag-module session in CurrentSessions. A null session array, or a null
      // result from the filter, leaves session null.
      var session = this.CurrentSessions?.FilterBy(SELDAVEX.Common.DatabaseInterface.ModuleId.Diag)?.FirstOrDefault();
      // ScreenerName wins when it is not null. Otherwise the examiner's Name is used, otherwise
      // nothing is added. For example, with ScreenerName null and Examiner.Name "A", the result is
      // the label followed by ": A".
      examiner += session?.ScreenerName ?? session?.Examiner?.Name ?? string.Empty;

      return examiner;
    }

    #endregion
  }
}

/*
 * Searches an in-memory snapshot of patients loaded from an IDatabase, either by free text in one
 * field or by scoring a device patient against every loaded patient. LoadList must run first: it
 * pages all patients into allClients and sets supportedMatch. Until then the text searches return
 * empty arrays, while SearchUntilResult and ClientsWithoutData read a null array. Text search
 * lowercases the query and compares it with the lowercased strings from GetField.
 * SearchUntilResult instead builds one Match bitmask per patient with FindMatches and returns the
 * first pattern, in the caller's order, that some patient fully satisfies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.SuiteCommon.SuiteLogic.Properties;

namespace ZALNERO.SuiteCommon.SuiteLogic.Helpers
{
  /// <summary>Fields to search in when searching for clients.</summary>
  [Flags]
  public enum Match : uint
  {
    /// <summary>
    /// Any sets every bit, so it contains all other flags. The last three are aliases holding the
    /// same values as UniqueId, Birthdate and Telephone.
    /// </summary>
    Any = uint.MaxValue,
    None = 0,
    UniqueId = 1,
    FirstName = 2,
    LastName = 4,
    Address = 8,
    Zip = 16,
    Birthdate = 32,
    Telephone = 64,
    Id = 128,
    UIDMatches = UniqueId,
    BirthDate = Birthdate,
    Phone = Telephone
  }

  /// <summary>
  /// A class to search within clients.
  /// </summary>
  public class ClientSearch
  {
    /// <summary>
    /// Null until LoadList runs. Its indexes line up with the per-patient match array built in
    /// SearchUntilResult.
    /// </summary>
    private IPatient[] allClients;

    /// <summary>
    /// Stays None until LoadList runs with a non-null database.
    /// </summary>
    private Match supportedMatch;
    private readonly IDatabase database;

    public ClientSearch(IDatabase database)
    {
      this.database = database;
    }

    /// <summary>
    /// True only when every bit of field is supported. Before loading only None passes. After
    /// loading Any still fails, because its high bits are never set.
    /// </summary>
    public bool SupportsSearch(Match field) { return (supportedMatch & field) == field; }
    public IPatient[] AllClients { get { return allClients; } }
    /// <summary>
    /// Patients with no sessions. Enumerating this before LoadList fails because allClients is
    /// null.
    /// </summary>
    public IEnumerable<IPatient> ClientsWithoutData { get { return allClients.Where(client => !client.Sessions.Any()); }}

    /// <summary>
    /// Perform a search with multiple search terms in the same field.
    /// </summary>
    public IPatient[] MultiSearch(string values, Match field)
    {
      if (allClients == null) return new IPatient[0];

      IEnumerable<IPatient> results = null;

      // Terms are split on single spaces, and the empty terms left by repeated spaces are skipped.
      // Each term is searched on its own and the results are intersected, so a patient must match
      // every term. Example: "an le" on FirstName keeps only first names containing both "an" and
      // "le". Input with no terms returns an empty array.
      foreach (var term in values.Split(' '))
      {
        if (term == "") continue;
        var search = Search(term, field).ToArray();
        // The first term seeds the set and later terms narrow it with Intersect, which compares
        // patients by default equality.
        results = results != null ? results.Intersect(search) : new List<IPatient>(search);
      }

      return results != null ? results.ToArray() : new IPatient[0];
    }

    /// <summary>
    /// Perform a search in a selected field (or any).
    /// UniqueId and Id require a exact match, the others find a patient if the string is in it (i.e. %value% in SQL).
    /// </summary>
    public IPatient[] Search(string value, Match field)
    {
      // Lowercasing runs before the null-list check, so a null value throws even when nothing is
      // loaded. An empty value matches every patient in the text fields, because Contains("") is
      // true.
      value = value.ToLower();

      if (allClients == null) return new IPatient[0];

      var results = new List<IPatient>();

      foreach (var dbPatient in allClients)
      {
        switch (field)
        {
          // An exact comparison with the lowercased Guid text, so the query must use Guid's
          // default hyphenated format. Patients with an empty Guid never match.
          case Match.UniqueId:
            var uniqueId = dbPatient.UniqueId;
            if (uniqueId == Guid.Empty) break;
            if (value == uniqueId.ToString()) results.Add(dbPatient);
            break;
          case Match.Any:
            // Walks every named Match value, skipping None, UniqueId with its alias, and Any. The
            // aliases repeat Birthdate and Telephone, so the Contains check stops a patient from
            // being added twice.
            foreach (Match searchField in Enum.GetValues(typeof(Match)))
            {
              if (searchField <= Match.UniqueId) continue;
              if (searchField == Match.Any) continue;
              if (!GetField(dbPatient, searchField).Contains(value)) continue;
              if (!results.Contains(dbPatient)) results.Add(dbPatient);
            }
            break;
          default:
            // A combined flag such as FirstName|LastName reaches GetField and throws
            // ArgumentException.
            if (GetField(dbPatient, field).Contains(value)) results.Add(dbPatient);
            break;
        }
      }
      return results.ToArray();
    }

    /// <summary>
    /// Searches through the database until the patient is found.
    /// Uses the matchOrder in searching order and stops when results exists.
    /// </summary>
    public IPatient[] SearchUntilResult(ZALNERO.Common.GeneralHardware.DeviceSync.IPatient hwPatient, IEnumerable<Match> matchOrder, bool exactMatch)
    {
      // Requires that LoadList has run. matchList[i] holds the flags that patient i matches, so
      // the two arrays must stay index-aligned.
      var matchList = new Match[allClients.Length];
      var position = 0;
      foreach (var dbPatient in allClients)
      {
        matchList[position] = FindMatches(dbPatient, hwPatient, exactMatch);
        position++;
      }

      // The first pattern in matchOrder with any hit wins. Example: with order {UniqueId,
      // FirstName|LastName}, an id hit returns at once; otherwise only patients matching both
      // names are returned.
      foreach (var matchTo in matchOrder)
      {
        var result = Search(matchTo, matchList);
        if (result.Length > 0) return result;
      }

      // Reached when no pattern matched or matchOrder was empty.
      return new IPatient[] {};
    }

    /// <summary>
    /// If a client search have been loaded.
    /// </summary>
    public bool ListLoaded { get { return allClients != null; } }

    /// <summary>
    /// Load a list of patients, which can then later be searched see <see cref="Search(string, Match)"/>.    
    /// </summary>
    public void LoadList()
    {
      if (database == null)
      {
        allClients = new IPatient[0];
        return;
      }      
      var loadedClients = new List<IPatient>();

      int totalClients;
      do
      {
        // Fetches pages of 100, using the loaded count as the offset. The loop repeats while the
        // reported total is larger than the loaded count, so a total of 250 takes three calls.
        loadedClients.AddRange(database.Find<IPatient>("", loadedClients.Count, 100, out totalClients));
      } while (totalClients > loadedClients.Count);

      allClients = loadedClients.ToArray();
      supportedMatch = Match.UniqueId | Match.FirstName | Match.LastName | Match.Address | Match.Zip |
                       Match.Birthdate | Match.Telephone | Match.Id;
    }

    /// <summary>
    /// False when there is no database.
    /// </summary>
    public bool IsNoah { get { return database?.DatabaseType == DatabaseType.Noah; } }

    private IPatient[] Search(Match matchPattern, Match[] matchResult)
    {
      // A None pattern counts as matching everyone and returns the loaded array itself.
      if (matchPattern == Match.None) return allClients;

      var result = new List<IPatient>();
      var position = 0;
      foreach (var dbPatient in allClients)
      {
        // A patient qualifies only if its flags contain every bit of the pattern.
        if ((matchResult[position] & matchPattern) == matchPattern) result.Add(dbPatient);
        position++;
      }
      return result.ToArray();
    }

    public static readonly Guid NullGuid = new Guid();
    public static readonly Guid ChangedGuid = new Guid("ffffffffffffffffffffffffffffffff");

    private Match FindMatches(IPatient dbPatient, ZALNERO.Common.GeneralHardware.DeviceSync.IPatient hwPatient, bool exactMatch)
    {
      // A device patient whose UniqueId equals NullGuid matches nothing. In SearchUntilResult only
      // a None pattern can then return patients.
      if (hwPatient.UniqueId == NullGuid) return Match.None;
      var result = Match.None;

      if (dbPatient.UniqueId == hwPatient.UniqueId) result |= Match.UniqueId;
      if (Matches(dbPatient.FirstName, hwPatient.FirstName, exactMatch)) result |= Match.FirstName;
      if (Matches(dbPatient.LastName, hwPatient.LastName, exactMatch)) result |= Match.LastName;
      if (Matches(dbPatient.Address, hwPatient.Address, exactMatch)) result |= Match.Address;
      if (Matches(dbPatient.ZipCode, hwPatient.Zip, exactMatch)) result |= Match.Zip;
      // Birthdate is compared only for device years after 1000. The database value is cut to its
      // date, while the device value is used as it is.
      if (hwPatient.BirthDate.Year > 1000)
      {
        if (dbPatient.BirthDate.Date == hwPatient.BirthDate) result |= Match.Birthdate;
      }
      if (Matches(dbPatient.Phone, hwPatient.Telephone, exactMatch)) result |= Match.Telephone;
      // The Id comparison is always exact, whatever exactMatch says.
      if (Matches(dbPatient.SocialSecurityNumber, hwPatient.Id, true)) result |= Match.Id;

      return result;
    }

    public string GetField(IPatient dbPatient, Match field)
    {
      switch (field)
      {
        case Match.UniqueId:
          return dbPatient.UniqueId.ToString().ToLower();
        case Match.FirstName:
          return (dbPatient.FirstName ?? string.Empty).ToLower();
        case Match.LastName:
          return (dbPatient.LastName ?? string.Empty).ToLower();
        case Match.Address:
          return (dbPatient.Address ?? string.Empty).ToLower();
        case Match.Zip:
          return (dbPatient.ZipCode ?? string.Empty).ToLower();
        case Match.Birthdate:
          // Dates are rendered in the current culture, so a date query must follow that culture's
          // format.
          return dbPatient.BirthDate.Date.ToString(System.Globalization.CultureInfo.CurrentCulture).ToLower();
        case Match.Telephone:
          return (dbPatient.Phone ?? string.Empty).ToLower();
        case Match.Id:
          return (dbPatient.SocialSecurityNumber ?? string.Empty).ToLower();
        default:
          // Any, None and combined flags end up here.
          throw new ArgumentException("It is only allowed to search in one field.");
      }
    }

    private static bool Matches(string dbString, string hwString, bool exactMatch)
    {
      // Null or empty on either side never matches. Both sides are lowercased and trimmed. In
      // non-exact mode the database text must contain the device text, so "Johanna" matches "ann".
      if (string.IsNullOrEmpty(hwString)) return false;
      if (string.IsNullOrEmpty(dbString)) return false;
      dbString = dbString.ToLower(System.Globalization.CultureInfo.CurrentCulture).Trim();
      hwString = hwString.ToLower(System.Globalization.CultureInfo.CurrentCulture).Trim();
      if (!exactMatch) return dbString.Contains(hwString);
      return dbString == hwString;
    }

    private bool IdMatches(string dbString, string hwString)
    {
      // Works like Matches in exact mode but does not trim.
      if (string.IsNullOrEmpty(hwString)) return false;
      if (string.IsNullOrEmpty(dbString)) return false;
      dbString = dbString.ToLower(System.Globalization.CultureInfo.CurrentCulture);
      hwString = hwString.ToLower(System.Globalization.CultureInfo.CurrentCulture);
      return dbString == hwString;
    }
  }
}

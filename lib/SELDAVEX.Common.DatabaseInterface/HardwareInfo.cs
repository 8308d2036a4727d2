/*
 * An immutable record of one instrument: the constructor sets every property once and none has a
 * setter, so an info's values cannot change after it is built.
 */
using System;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The instrument a session was recorded with: product, serial, versions and calibration.
    /// Two infos are equal when all their values are equal; Unknown stands for a mix of
    /// instruments or none known.
    /// </summary>
    public class HardwareInfo : IHardwareInfo
    {
        /// <summary>
        /// Unknown equals any other info built with these same values: name "Unknown", serial 0,
        /// null versions, empty texts and DateTime.MinValue dates.
        /// </summary>
        public static readonly HardwareInfo Unknown = new HardwareInfo("Unknown", 0, null, null, string.Empty, string.Empty, DateTime.MinValue, DateTime.MinValue);

        public HardwareInfo(string name, long serial, Version firmwareVersion, Version hardwareVersion, string uniqueId, string calibrationContact, DateTime lastCalibrationDate, DateTime nextCalibrationDate)
        {
            Name = name;
            Serial = serial;
            FirmwareVersion = firmwareVersion;
            HardwareVersion = hardwareVersion;
            UniqueId = uniqueId;
            CalibrationContact = calibrationContact;
            LastCalibrationDate = lastCalibrationDate;
            NextCalibrationDate = nextCalibrationDate;
        }

        public string Name { get; }

        public long Serial { get; }

        public Version FirmwareVersion { get; }

        public Version HardwareVersion { get; }

        public string UniqueId { get; }

        public string CalibrationContact { get; }

        public DateTime LastCalibrationDate { get; }

        public DateTime NextCalibrationDate { get; }

        public override bool Equals(object obj)
        {
            HardwareInfo other = obj as HardwareInfo;
            // Versions go through object.Equals, so two nulls match but null against a set version
            // does not; strings use ==, which also treats two nulls as equal.
            return other != null
                && Name == other.Name
                && Serial == other.Serial
                && Equals(FirmwareVersion, other.FirmwareVersion)
                && Equals(HardwareVersion, other.HardwareVersion)
                && UniqueId == other.UniqueId
                && CalibrationContact == other.CalibrationContact
                && LastCalibrationDate == other.LastCalibrationDate
                && NextCalibrationDate == other.NextCalibrationDate;
        }

        public override int GetHashCode()
        {
            // Only Name and Serial feed the hash, which holds because equal infos share both; a
            // null name hashes as empty. Example: infos differing only in dates hash alike yet are
            // not Equal.
            return (Name ?? string.Empty).GetHashCode() ^ Serial.GetHashCode();
        }
    }
}

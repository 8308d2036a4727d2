using System.Collections.Generic;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    /// <summary>
    /// Patient Meta data (containing list of sessions)
    /// </summary>
    internal class PatientMetaData
    {
        int patientFileNumber;
        int sessionFileNumber;
        int reserved1;
        int reserved2;

        List<int[]> sessionInfo = new List<int[]>();

        public PatientMetaData()
        {
        }

        /// <summary>
        /// Patient File Number
        /// </summary>
        public int PatientFileNumber
        {
            get
            {
                return patientFileNumber;
            }
            set
            {
                patientFileNumber = value;
            }
        }

        /// <summary>
        /// Session Number (total)
        /// </summary>
        public int SessionFileNumber
        {
            get
            {
                return sessionFileNumber;
            }
            set
            {
                sessionFileNumber = value;
            }
        }

        public int Reserved1
        {
            get
            {
                return reserved1;
            }
            set
            {
                reserved1 = value;
            }
        }

        public int Reserved2
        {
            get
            {
                return reserved2;
            }
            set
            {
                reserved2 = value;
            }
        }

        /// <summary>
        /// Session information list
        /// </summary>
        public List<int[]> SessionInfo
        {
            // There is no setter, so the list is created once per record and never null; callers
            // fill it in place.
            get
            {
                return sessionInfo;
            }
        }

        public override bool Equals(object obj)
        {
            PatientMetaData other = obj as PatientMetaData;
            if (other == null)
            {
                return false;
            }
            else
            {
                // other is typed as PatientMetaData, so this calls the overloaded operator and
                // compares only the patient and session numbers, not the reserved values or the
                // session list.
                return (this == other);
            }
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (patientFileNumber * 397) ^ sessionFileNumber;
            }
        }

        /// <summary>
        /// Test if not equal
        /// </summary>
        public static bool operator !=(PatientMetaData a, PatientMetaData b)
        {
            // Defined through == so the two operators can never disagree.
            return ((a == b) == false);
        }

        /// <summary>
        /// Test if equal
        /// </summary>
        public static bool operator ==(PatientMetaData a, PatientMetaData b)
        {
            // Also covers both arguments being null, which counts as equal.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // The casts to object are needed so these null checks use reference comparison;
            // testing a == null directly would call this operator again and recurse without end.
            if ((object)a == null || (object)b == null)
            {
                return false;
            }
            
            if (a.patientFileNumber != b.patientFileNumber)
            {
                return false;
            }
            
            if (a.sessionFileNumber != b.sessionFileNumber)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Patient Meta data to string
        /// </summary>
        /// <returns>file number</returns>
        public override string ToString()
        {
            // Only the patient file number is shown, so two records with different session numbers
            // print the same.
            return patientFileNumber.ToString();
        }
    }
}

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The clinic details an instrument keeps and prints on its reports: read from the instrument,
    /// edited, and written back.
    /// </summary>
    public interface IClinicInformation
    {
        string Name { get; set; }

        string Address { get; set; }

        string Postcode { get; set; }

        string City { get; set; }

        string County { get; set; }

        string Country { get; set; }

        string Phone { get; set; }

        string Fax { get; set; }

        string Email { get; set; }

        string Web { get; set; }

        string No { get; set; }

        /// <summary>Reads the details from the instrument into the properties.</summary>
        void Read();

        /// <summary>Writes the properties to the instrument.</summary>
        void Write();
    }
}

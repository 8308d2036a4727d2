/*
 * Holds a protocol's identifiers, name and raw settings bytes in plain settable properties, with
 * no server access and a property bag that reports no entries.
 */
namespace SELDAVEX.Database.NoahDatabaseNext
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using SELDAVEX.Common.DatabaseInterface;

    public class NOAHProtocol : EternalMarshalByRefObject, IProtocol, IPropertyCollection, INotifyPropertyChanged
    {
        /// <summary>
        /// Settings returns and stores this array by reference, so callers share one buffer.
        /// </summary>
        private byte[] settings;

        public event PropertyChangedEventHandler PropertyChanged;

        public Guid UniqueId { get; set; }

        public Guid ModuleId { get; set; }

        public Guid ApplicationId { get; set; }

        public string Name { get; set; }

        public byte[] Settings
        {
            get
            {
                return this.settings;
            }
            set
            {
                this.settings = value;
            }
        }

        #region PropertyBag interface start

        /// <summary>
        /// Has no initializer, so it reads null unless assigned.
        /// </summary>
        public IEnumerable<string> PropertyNames
        {
            get;
            private set;
        }

        /// <summary>
        /// Both accessors throw for any name, consistent with PropertyExists reporting false for
        /// every name.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool PropertyExists(string propertyName)
        {
            return false;
        }

        public Type GetPropertyType(string propertyName)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

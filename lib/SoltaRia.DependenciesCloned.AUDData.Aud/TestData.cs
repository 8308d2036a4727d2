using System.Xml.Linq;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs;

namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    /// <summary>
    /// One audiometric test result of an audiogram document.
    /// </summary>
    internal abstract class TestData
    {
        protected bool readOnly;

        protected TestData(bool readOnly)
        {
            this.readOnly = readOnly;
        }

        public abstract TestType TestType { get; }

        public virtual bool ReadOnly
        {
            get { return readOnly; }
        }

        /// <summary>
        /// Reads the result from its element.
        /// </summary>
        public virtual void LoadData(XElement measuredDataElement)
        {
        }

        /// <summary>
        /// Writes the result under the element and returns the element.
        /// </summary>
        public virtual XElement SaveData(XElement root)
        {
            return root;
        }
    }
}

using System;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// The start of the swept probe tone test, which the instrument does not run.
    /// </summary>
    internal partial class SweptProbeToneMeasurement
    {
        /// <summary>
        /// Always throws: the instrument has no swept probe tone test.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            throw new NotSupportedException("The swept probe tone test is not supported by this hardware.");
        }
    }
}

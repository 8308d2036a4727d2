/*
 * Raised when no embedded firmware images exist for a hardware major version.
 */
using System;

namespace ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan
{
    public class FirmwareVersionNotFoundException : ApplicationException
    {
        public FirmwareVersionNotFoundException(string message) : base(message) { }
    }
}

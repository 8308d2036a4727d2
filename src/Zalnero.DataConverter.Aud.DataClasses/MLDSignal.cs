/*
 * Three MLD signal conditions, numbered 0, 1 and 2 in declaration order.
 */
namespace Zalnero.DataConverter.Aud.DataClasses {
    internal enum MLDSignal : int
    {
        S0_N0,
        Spi_N0,
        S0_Npi,
    }
}

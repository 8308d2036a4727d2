namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// A dialog the screen may close from outside (the instrument's button answers it).
    /// </summary>
    public interface IClose
    {
        /// <summary>Closes the dialog as if the tester confirmed it.</summary>
        void CloseDialog();
    }
}

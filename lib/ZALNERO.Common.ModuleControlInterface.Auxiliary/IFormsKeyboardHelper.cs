namespace ZALNERO.Common.ModuleControlInterface.Auxiliary
{
    /// <summary>
    /// Lets a module receive the keys pressed and released in the suite window.
    /// </summary>
    public interface IFormsKeyboardHelper
    {
        HandleKeyboardEvent HandleKeyDown { get; set; }

        HandleKeyboardEvent HandleKeyUp { get; set; }
    }
}

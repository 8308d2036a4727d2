using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.UI
{
    /// <summary>
    /// Represents an UI-element this is where the content of the information window is placed
    /// Can be anything from a tutorial to a patient data overview.
    /// </summary>
    internal interface IContentElement
    {
        /// <summary>
        /// Returns the control for this IContentElement
        /// Notice: This should always return the same Control
        /// </summary>
        Control ContentControl { get; }

        /// <summary>
        /// Called around Deactivate; ContentControl must stay the same instance across these calls.
        /// </summary>
        void Active();

        bool Deactivate();

        bool KeyPressed(Keys key);
    }
}

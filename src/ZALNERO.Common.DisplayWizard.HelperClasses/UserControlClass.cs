/*
 * Pairs a docking control with the menu name it is listed under; both can be replaced after
 * construction, and the runtime type of the held control can be read back.
 */
using System;
using System.Windows.Forms;

using ZALNERO.Common.DisplayWizard.Interfaces;


namespace ZALNERO.Common.DisplayWizard.HelperClasses
{
    public class UserControlClass
    {
        #region Fields

        private IDockingControl userControl;
        private string menuName;

        #endregion

        #region Properties

        public IDockingControl UserControl
        {
            get { return userControl; }
            set { userControl = value; }
        }

        public string MenuName
        {
            get { return menuName; }
            set { menuName = value; }
        }

        #endregion

        #region Constructors
        
        public UserControlClass(IDockingControl control, string name)
        {
            userControl = control;
            menuName = name;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gives the concrete runtime type of the held control rather than the interface type, and
        /// throws NullReferenceException if no control is set.
        /// </summary>
        public Type GetTypeOf()
        {
            return userControl.GetType();
        }

        #endregion
    }
}

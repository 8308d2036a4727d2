/*
 * Plain holder for one docked control's size and screen position, as filled in by
 * DockingClass.GetElements.
 */
using System.Windows.Forms;

namespace ZALNERO.Common.DisplayWizard.HelperClasses
{
    public class DockingData
    {
        public int Height;
        public int Width;
        public int XPos;
        public int YPos;
        public UserControl Control;

        /// <summary>
        /// Height comes before width, the reverse of Size.
        /// </summary>
        public DockingData(int height, int width, int xPos, int yPos)
        {
            this.Height = height;
            this.Width = width;
            this.XPos = xPos;
            this.YPos = yPos;
        }
    }
}

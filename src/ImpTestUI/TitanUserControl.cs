using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ImpTestUI
{
    /// <summary>
    /// Базовый класс пользовательского элемента управления
    /// </summary>
    public class TitanUserControl : ZALNERO.Common.UI.IaUserControl
    {

        #region Properties
        /// <summary>
        /// Тип текущего теста
        /// </summary>
        public TestType TestType
        {
            get { return this.testType; }
        }

        /// <summary>
        /// Получить идентификаторы СВЯЗАННЫХ тестов
        /// </summary>
        public List<int> AssociatedTests
        {
            get 
            {
                // Returns a copy, so changes to the result do not reach the stored list.
                var tests = new List<int>();
                tests.AddRange(associatedTests);
                return tests;
            }
            set 
            {
                // Replaces the contents in place; a null value throws after the old entries are
                // already cleared.
                associatedTests.Clear();
                associatedTests.AddRange(value);
            }
        }

        /// <summary>
        /// Содержит ли данный тест тест с идентификатором test
        /// </summary>
        public bool AssociatedTestsContains( int test)
        {
            return AssociatedTests.Contains(test);
        }

        /// <summary>
        /// Связь с тестом
        /// </summary>
        public bool AssociateWithTest(int test)
        {
            // Duplicates are refused; the return value tells whether the list changed.
            if (associatedTests.Contains(test)) return false;
            associatedTests.Add(test);
            return true;
        }

        /// <summary>
        /// Разорвать связь с тестом
        /// </summary>
        public bool DisassociateWithTest(int test)
        {
            if (!associatedTests.Contains(test)) return false;
            associatedTests.Remove(test);
            return true;
        }

        private List<int> associatedTests = new List<int>(); // Связанные с главным тесты
        protected Boolean isActivated = false;
        public Boolean IsActivated
        {
            get
            {
                return isActivated;
            }
        }
        #endregion

        /// <summary>
        /// Получить визуальный элемент системы Windows Forms, который 
        /// реализует пользовательский интерфейс модуля.
        /// </summary>
        public Control GetControl() { return this; }

        /// <summary>
        /// Текущий размер страницы
        /// </summary>
        protected TitanControlSize controlSize = TitanControlSize.Large;
        /// <summary>
        /// Ограничения на размер окна, по которым определяется размер страницы
        /// </summary>
        protected Size minSmall, minMedium, minLarge;

        /// <summary>
        /// Высчитать текущий размер страницы
        /// </summary>
        public TitanControlSize GetControlSize()
        {
            // Until all three limits are set the page counts as large.
            if (this.minSmall.IsEmpty || this.minMedium.IsEmpty || this.minLarge.IsEmpty) return TitanControlSize.Large;
            Size curSize = this.DisplayRectangle.Size;
            // Small wins if either side is below the small limit; large needs both sides strictly
            // above the large limit. With minSmall 400x300 and minLarge 800x600, a 900x500 area is
            // medium. minMedium is only checked for being set.
            if (curSize.Height < this.minSmall.Height || curSize.Width < this.minSmall.Width) return TitanControlSize.Small;
            if (curSize.Height > this.minLarge.Height && curSize.Width > this.minLarge.Width) return TitanControlSize.Large;
            return TitanControlSize.Medium;
        }


        /// <summary>
        /// Тип текущего теста 
        /// </summary>
        protected TestType testType = TestType.Unknown;

        /// <summary>
        /// Выбранное ухо.
        /// </summary>
        public EarSide selectedEar = EarSide.Right;

        /// <summary>
        /// Обновить объект при активации
        /// </summary>
        public virtual void InvalidateAll() { }

        /// <summary>
        /// Назначить тест связанным с данным
        /// </summary>
        protected void DWAssociateTest_Click(object sender, EventArgs e)
        {
            // Sender must be a ToolStripMenuItem whose Tag holds a boxed int test id; anything
            // else throws on the casts.
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            int testId = (int)item.Tag;
            if (item.Checked)
            {
                this.AssociateWithTest(testId);
            }
            else
            {
                // The menu item is already unchecked when this runs, so with only one linked test
                // it is checked again and the list keeps at least one entry. With two or more, the
                // test is removed even if it was not in the list.
                if (associatedTests.Count > 1) this.DisassociateWithTest(testId);
                else item.Checked = true;
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "TitanUserControl";
            this.ResumeLayout(false);
        }


        #endregion
    }
}

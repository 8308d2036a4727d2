using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.UI;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// A print element dialog choosing one value of <typeparamref name="T"/> from a list, each
    /// value shown by its text.
    /// </summary>
    public class ChoiceSelector<T> : ElementDialog
    {
        private readonly ComboBox choiceBox;
        private readonly List<KeyValuePair<T, string>> choices = new List<KeyValuePair<T, string>>();

        protected ChoiceSelector(string title, string caption)
        {
            Text = title;
            choiceBox = AddRow(caption, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 });
        }

        /// <summary>Adds a value to the list.</summary>
        protected void AddChoice(T value, string text)
        {
            choices.Add(new KeyValuePair<T, string>(value, text));
            choiceBox.Items.Add(text);
            if (choiceBox.SelectedIndex < 0)
            {
                choiceBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The chosen value; setting a value the list lacks leaves the choice as it is.
        /// </summary>
        protected T Selected
        {
            get
            {
                return choiceBox.SelectedIndex < 0 ? default(T) : choices[choiceBox.SelectedIndex].Key;
            }
            set
            {
                int index = choices.FindIndex(choice => EqualityComparer<T>.Default.Equals(choice.Key, value));
                if (index >= 0)
                {
                    choiceBox.SelectedIndex = index;
                }
            }
        }
    }
}

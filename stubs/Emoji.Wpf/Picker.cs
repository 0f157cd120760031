// Stand-in for Emoji.Wpf's Picker (not served here): a ComboBox offering the emoticons block
// (U+1F600 to U+1F64F).
using System;
using System.Windows.Controls;

namespace Emoji.Wpf
{
    public class Picker : ComboBox
    {
        private bool m_Setting;

        public Picker()
        {
            for (int c = 0x1F600; c <= 0x1F64F; c++)
            {
                Items.Add(char.ConvertFromUtf32(c));
            }
        }

        /// <summary>
        /// The emoji shown; one from outside the block is added to the list.
        /// </summary>
        public string Selection
        {
            get { return SelectedItem as string; }
            set
            {
                if (value != null && !Items.Contains(value))
                {
                    Items.Add(value);
                }
                m_Setting = true;
                SelectedItem = value;
                m_Setting = false;
            }
        }

        /// <summary>
        /// Raised when the user picks an emoji, not when Selection is set; sender is the picker.
        /// </summary>
        public event EventHandler Picked;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!m_Setting)
            {
                Picked?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

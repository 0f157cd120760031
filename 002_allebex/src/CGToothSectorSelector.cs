using System;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// Lists the sectors of a tooth in their enum order, so SelectedIndex is the CGToothSector value.
    /// </summary>
    public class CGToothSectorSelector : ListBox
    {
        public CGToothSectorSelector()
        {
            foreach (CGToothSector sector in Enum.GetValues(typeof(CGToothSector)))
            {
                if (sector != CGToothSector.None)
                    Items.Add(sector);
            }
        }
    }
}

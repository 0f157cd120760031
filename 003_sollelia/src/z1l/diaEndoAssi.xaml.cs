/*
 * A CGWindow whose layout comes entirely from its XAML markup.
 */
using System.Windows;
using allebex;

namespace sollelia.z1l { 
  public partial class diaEndoAssi : CGWindow{
    public diaEndoAssi() {
      // Builds the controls declared in the XAML.
      InitializeComponent();
    }
  }
}

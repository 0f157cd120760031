/*
 * XAML code-behind deriving from CGWindow; the constructor only loads the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Forms = System.Windows.Forms;
using allebex;

namespace sollelia.VelmeTor
{
public partial class diaPaMain : CGWindow
  {
  public diaPaMain()
    {
    // Builds the controls declared in the XAML; named elements stay null until this runs.
    this.InitializeComponent();
    }
  }
}

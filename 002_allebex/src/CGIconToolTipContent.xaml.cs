using System.Windows;
using System.Windows.Controls;

namespace allebex;

/// <summary>
/// Contêm o texto na janela de tooltip para o botão que abre a janela com a documentação de colunas.
/// </summary>
public partial class CGIconToolTipContent : Grid
{
	/// <summary>
	/// Contêm o texto na janela de tooltip para o botão que abre a janela com a documentação de colunas.
	/// </summary>
	public CGIconToolTipContent()
	{
		InitializeComponent();
	}


	/// <summary>
	/// Atribui o texto ao controle.
	/// </summary>
	/// <param name="text">Texto a ser exibido.</param>
	/// <param name="title">Título opcional.</param>
	public void SetText(string text, string? title = null)
	{
		Text.Text = text;
		// A null and an empty title are treated alike.
		if (string.IsNullOrEmpty(title))
		{
			// The XAML gives the text a 4-pixel top margin to separate it from the title row;
			// without a title that gap is removed so the text sits flush.
			Text.Margin = new Thickness(0);
		}
		else
		{
			// Title and icon start collapsed in the XAML and appear only when a title is given.
			Title.Text = title;
			Title.Visibility = Visibility.Visible;
			Icon.Visibility = Visibility.Visible;
		}
	}
}

/*
 * Password input control whose template supplies a PasswordBox (PWBox), a plain TextBox (TXBox), a
 * ShowButton and a quality indicator (QRect). The show button swaps which box is visible and
 * copies the text across. Password reads and writes whichever box is active, upper-casing when
 * BigAlpha is set. While focus is inside the control and Caps Lock is on, a balloon popup warns
 * the user. If ShowQualityIndicator is set when the template is applied, each password change is
 * scored with Zxcvbn and the score is passed to the indicator.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace allebex
{
  public class CGLPasswordBox : UserControl
  {
    /// <summary>
    /// Created on the first scored change with the German translation, then reused.
    /// </summary>
    Zxcvbn.Zxcvbn m_Zxcvbn;
    /// <summary>
    /// True while TXBox shows the password as plain text; only the show button flips it.
    /// </summary>
    bool m_ShowPassword;
    /// <summary>
    /// Caps Lock warning, built on first need and afterwards only opened and closed.
    /// </summary>
    Popup m_Popup;
    /// <summary>
    /// Set while the show button copies the password into TXBox, so OnTextBoxChanged does not raise
    /// a second PasswordChanged for that copy.
    /// </summary>
    bool m_InOnShowButtonClick;

    static CGLPasswordBox()
    {
      //default style key override
      DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLPasswordBox), new FrameworkPropertyMetadata(typeof(CGLPasswordBox)));
    }

    public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(CGLPasswordBox));
    public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register("IsMandatory", typeof(bool), typeof(CGLPasswordBox));
    public static readonly DependencyProperty BigAlphaProperty = DependencyProperty.Register("BigAlpha", typeof(bool), typeof(CGLPasswordBox));
    public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(CGLPasswordBox));
    public static readonly DependencyProperty ShowQualityIndicatorProperty = DependencyProperty.Register("ShowQualityIndicator", typeof(bool), typeof(CGLPasswordBox));
    public static readonly DependencyProperty ShowShowButtonProperty = DependencyProperty.Register("ShowShowButton", typeof(bool), typeof(CGLPasswordBox));

    public string LabelText { get { return (string)GetValue(LabelTextProperty); } set { SetValue(LabelTextProperty, value); } }
    public bool IsMandatory { get { return (bool)GetValue(IsMandatoryProperty); } set { SetValue(IsMandatoryProperty, value); } }
    public bool BigAlpha { get { return (bool)GetValue(BigAlphaProperty); } set { SetValue(BigAlphaProperty, value); } }
    public int MaxLength { get { return (int)GetValue(MaxLengthProperty); } set { SetValue(MaxLengthProperty, value); } }
    public bool ShowQualityIndicator { get { return (bool)GetValue(ShowQualityIndicatorProperty); } set { SetValue(ShowQualityIndicatorProperty, value); } }
    public bool ShowShowButton { get { return (bool)GetValue(ShowShowButtonProperty); } set { SetValue(ShowShowButtonProperty, value); } }

    public string Password
    {
      get
      {
        // Reads from the active box. With BigAlpha, a box holding "abc" is reported as "ABC".
        string ret = (m_ShowPassword ? GetTXBox().Text : GetPWBox().Password);
        return BigAlpha ? ret.ToUpper() : ret;
      }

      set
      {
        ApplyTemplate();
        // Only the active box is written. The other box is brought in line the next time the show
        // button toggles.
        if (m_ShowPassword)
        {
          TextBox t = GetTXBox();
          if (t != null)
          {
            t.Text = (BigAlpha ? value.ToUpper() : value);
          }
        }
        else
        {
          PasswordBox p = GetPWBox();
          if (p != null)
          {
            p.Password = (BigAlpha ? value.ToUpper() : value);
          }
        }
      }
    }

    protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
    {
      base.OnGotKeyboardFocus(e);
      PasswordBox pw = GetPWBox();
      if (pw != null)
      {
        // Focus is handed to the inner PasswordBox, and keys typed there re-check Caps Lock
        // through DoKeyDown.
        pw.Focus();
        pw.KeyDown += new KeyEventHandler(this.OnKeyDown);
      }
      // Checking at once shows the warning as soon as focus arrives if Caps Lock is already on.
      DoKeyDown();
    }

    protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
    {
      base.OnGotKeyboardFocus(e);
      // Once focus has left the control entirely, IsKeyboardFocusWithin is false, so an open
      // warning closes.
      DoKeyDown();
    }

    /// <summary>
    /// Both boxes are emptied so the hidden one keeps no old password.
    /// </summary>
    public void Clear()
    {
      PasswordBox pw = GetPWBox();
      if (pw != null)
      {
        pw.Clear();
      }
      TextBox tx = GetTXBox();
      if (tx != null)
      {
        tx.Clear();
      }
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // Scoring is wired only if ShowQualityIndicator is already true when the template is
      // applied; setting it later does not attach the handler.
      if (ShowQualityIndicator)
      {
        PasswordBox pw = GetPWBox();
        if (pw != null)
        {
          pw.PasswordChanged += new RoutedEventHandler(this.OnPasswordChanged);
        }
      }

      TextBox tx = GetTXBox();
      if (tx != null)
      {
        // Edits in the plain TextBox raise PasswordChanged on PWBox, so the scoring handler also
        // runs in plain-text mode.
        tx.TextChanged += this.OnTextBoxChanged;
      }

      // Without a ShowButton in the template, the control stays in password mode.
      Button b = Template.FindName("ShowButton", this) as Button;
      if (b != null)
      {
        b.Click += this.OnShowButtonClick;
      }
    }

    void OnKeyDown(object sender, KeyEventArgs e)
    {
      DoKeyDown();
    }

    void DoKeyDown()
    {
      // The Toggled bit tells whether Caps Lock is switched on, not whether the key is held down.
      if (IsKeyboardFocusWithin
          && ((Keyboard.GetKeyStates(Key.CapsLock) & KeyStates.Toggled) == KeyStates.Toggled))
      {
        if (m_Popup == null)
        {
          m_Popup = new Popup();
          m_Popup.Child = new CGBalloon {Title = "Feststelltaste ist aktiviert",
                                          Text = "Das Kennwort wird eventuell falsch eingegeben,\nwenn die Feststelltaste aktiviert ist.\nSie sollten die Feststelltaste deaktivieren,\nbevor Sie ein Kennwort eingeben.",
                                          BorderBrush = CGHelper.GetCGColor(CGColor.Focus_Normal_Border)};
          // Transparency lets the balloon's own shape show. It sits 10 units to the right of the
          // control.
          m_Popup.AllowsTransparency = true;
          m_Popup.PlacementTarget = this;
          m_Popup.Placement = PlacementMode.Right;
          m_Popup.HorizontalOffset = 10;

        }
        m_Popup.IsOpen = true;
      }
      else
      {
        if (m_Popup != null)
        {
          m_Popup.IsOpen = false;
        }
      }
    }

    void OnPasswordChanged(object sender, RoutedEventArgs e)
    {
      // QRect is made visible on the first change and stays visible afterwards.
      CGQualityIndicator r = Template.FindName("QRect", this) as CGQualityIndicator;
      if (r != null)
      {
        r.Visibility = Visibility.Visible;

        if (m_Zxcvbn == null)
        {
          m_Zxcvbn = new Zxcvbn.Zxcvbn(Zxcvbn.Translation.German);
        }

        // Password applies BigAlpha, so the score is for the text as the control reports it.
        Zxcvbn.Result result = m_Zxcvbn.EvaluatePassword(Password, null);
        // Entropy is scaled by 0.75 and capped at 100; for example, 80 bits gives 60 and 140 bits
        // gives 100.
        r.Quality = System.Math.Min(result.Entropy * 0.75, 100);
      }
    }

    void OnTextBoxChanged(object sender, TextChangedEventArgs e)
    {
      if (!m_InOnShowButtonClick)
      {
        PasswordBox pw = GetPWBox();
        if (pw != null)
        {
          // Raising the PasswordBox event routes plain-text edits into the same handler as masked
          // edits.
          pw.RaiseEvent(new RoutedEventArgs(PasswordBox.PasswordChangedEvent));
        }
      }
    }

    PasswordBox GetPWBox()
    {
      return Template.FindName("PWBox", this) as PasswordBox;
    }

    TextBox GetTXBox()
    {
      return Template.FindName("TXBox", this) as TextBox;
    }

    void OnShowButtonClick(object sender, RoutedEventArgs e)
    {
      // Switching to plain text copies the password into TXBox under the guard. Switching back
      // assigns PWBox.Password, which raises PasswordChanged itself and so rescores the edited
      // text.
      m_ShowPassword = !m_ShowPassword;
      PasswordBox pw = GetPWBox();
      TextBox tx = GetTXBox();

      if (m_ShowPassword)
      {
        if (tx.Text != pw.Password)
        {
          m_InOnShowButtonClick = true;
          tx.Text = pw.Password;
          m_InOnShowButtonClick = false;
        }
        // Hidden keeps both boxes' layout space, so the control does not resize when toggling.
        pw.Visibility = Visibility.Hidden;
        tx.Visibility = Visibility.Visible;
      }
      else
      {
        if (tx.Text != pw.Password)
        {
          pw.Password = tx.Text;
        }
        pw.Visibility = Visibility.Visible;
        tx.Visibility = Visibility.Hidden;
      }
    }
  }
}

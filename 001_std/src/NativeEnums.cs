// Native enums, nested in their holder types as the code names them, and their bare forms.
// Where a holder shares its name with an allebex enum, the values agree with allebex's numbers.

internal struct CGAutoExpandMode { internal enum e { } }
/// <summary>
/// The holders from here to CGToothSector wrap enums with no members, so a value of any of them is
/// only its underlying int and prints as a number; code must write the nested name, such as e or
/// Kind.
/// </summary>
internal struct CGGebiss { internal enum e { } }
internal struct CGLegendPosition { internal enum e { } }
internal struct CGMarkerType { internal enum e { } }
internal struct CGResizeMode { internal enum e { } }
internal struct CGSizeToContent { internal enum e { } }
internal struct CGWindowStartupLocation { internal enum e { } }
internal struct CGWindowState { internal enum e { } }
internal struct CGDock { internal enum Kind { } }
internal struct CGVerticalAlignment { internal enum Kind { } }
internal struct CGColor { internal enum ColorKind { } }
internal struct CGExpandDirection { internal enum ExpandDirection { } }
internal struct CGHorizontalAlignment { internal enum AlignmentKind { } }
internal struct CGInkCanvasEditingMode { internal enum InkEditingModeValue { } }
internal struct CGInkCanvasStylusTip { internal enum InkStylusTipValue { } }
internal struct CGOrientation { internal enum OrientationKind { } }
internal struct CGScrollBarVisibility { internal enum CgScrollBarVisibility { } }
internal struct CGSelectionMode { internal enum SelectionKind { } }
internal struct CGTextClass { internal enum TextClassKind { } }
internal struct CGTheme { internal enum CGThemeKind { } }
internal struct CGToothSector { internal enum ToothSectorIndex { } }

internal struct CGVisibility
{
    /// <summary>
    /// Same numbers as System.Windows.Visibility, where 1 means Hidden; 1 has no name here.
    /// </summary>
    internal enum Kind
    {
        Visible = 0,
        Collapsed = 2
    }
}

internal struct CGButtonClass
{
    internal enum ButtonClass
    {
        // Past allebex.CGButtonClass.Minimize (57).
        Cancel = 58
    }
}

internal struct CGDashStyle
{
    /// <summary>
    /// No member is 0, so default(CGDashKind) has no name and ToString gives "0".
    /// </summary>
    internal enum CGDashKind
    {
        Dot = 1,
        Dash = 2,
        DashDot = 3,
        DashDotDot = 4
    }
}

internal struct CGFontStyle
{
    internal enum FontStyleKind
    {
        Italic = 1,
        Oblique = 2
    }
}

internal struct CGTextAlignment
{
    /// <summary>
    /// Only Left is named, and its value 0 is also this enum's default.
    /// </summary>
    internal enum AlignmentMode
    {
        Left = 0
    }
}

internal struct CGToggleButtonState
{
    internal enum ToggleButtonStateKind
    {
        Checked = 1,
        Indeterminate = 2
    }
}

/// <summary>
/// The bare forms from here to MODUS have no members, even where their nested counterparts above
/// do: this AlignmentMode has no Left, unlike CGTextAlignment.AlignmentMode.
/// </summary>
internal enum AlignmentMode { }
internal enum AlignmentKind { }
internal enum BlinkModeKind { }
internal enum OrientationKind { }
internal enum StretchKind { }
internal enum CgScrollBarVisibility { }
internal enum CgTextWrapping { }
internal enum ColorKind { }
internal enum FontSizeMode { }
internal enum FontStyleKind { }
internal enum SelectionKind { }
internal enum SystemGestureKind { }
internal enum TextClassKind { }
internal enum ToothSectorIndex { }
internal enum MODUS { }

/// <summary>
/// Cast to CGButtonClass.ButtonClass, IDCANCEL's 2 does not give Cancel, which is 58 there; the two
/// forms number cancel differently.
/// </summary>
internal enum ButtonClass
{
    // IDCANCEL as in Win32; the commands continue past allebex.CGButtonClass.Minimize (57).
    IDCANCEL = 2,
    CGCMD_SAVE_AS = 59,
    CGCMD_OPEN = 60,
    CGCMD_FIND = 61
}

/// <summary>
/// Same numbers as CGToggleButtonState.ToggleButtonStateKind, so a cast between the two keeps the
/// state; 0 is unnamed in both.
/// </summary>
internal enum ToggleButtonStateKind
{
    CGToggleButtonState_Checked = 1,
    CGToggleButtonState_Indeterminate = 2
}

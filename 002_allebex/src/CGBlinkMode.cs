namespace allebex
{
    /// <summary>
    /// Show is zero, so it is the default blink state.
    /// </summary>
    public enum CGBlinkMode
    {
        Show, //Zeige kein Blinken
        Hide, //zeige kein Blinken
        Blink  //zeige Blinken
    }
}

namespace soltaLix.UI.Binding {
    /// <summary>
    /// When an axis counts as pressed: Down on any nonzero value, Greater above zero, Smaller
    /// below zero.
    /// </summary>
    public enum PressIf {
        Down,
        Greater,
        Smaller
    }
}

using be.cyladex.nbtbase.classes;

namespace be.cyladex.belvevik.diagnostics
{
    /// <summary>
    /// A diagnostics control tells its parent that the user set it; the parent reads the control's
    /// setting (GetSetting) and sends it to the central unit.
    /// </summary>
    public delegate void UpdateCallback(TTAdres adres);

    /// <summary>
    /// The slider's value was changed by the user.
    /// </summary>
    internal delegate void SliderChanged();

    /// <summary>
    /// A tile of the old diagnostics (TTDiagnosticsDevice) was clicked.
    /// </summary>
    internal delegate void ClickHandler(TTAdres adres);

    /// <summary>
    /// Repaints a control from another thread (BeginInvoke).
    /// </summary>
    internal delegate void RefreshDelegate();
}

namespace AlteTro.Launcher.Core;

/// <summary>
/// Human-facing progress sink for the prepare-or-repair pipeline.
///
/// Messages are plain text: the implementation decides rendering.
/// </summary>
public interface IProgressReporter
{
    void Info(string message);

    void Warn(string message);

    void Error(string message);

    /// <summary>
    /// Byte-granularity progress for the current phase, when one is known.
    /// </summary>
    /// <remarks>
    /// A no-op default keeps every reporter that doesn't care compiling.
    /// </remarks>
    void Progress(string phase, long completed, long total) { }

    /// <summary>
    /// Announces which pass step is running, as a stable machine id.
    /// </summary>
    /// <remarks>
    /// A default no-op, so every other implementation keeps compiling and keeps its
    /// output exactly as it was.
    /// </remarks>
    public void Phase(string phase) { }

    /// <summary>
    /// A detail line about the current step.
    /// </summary>
    /// <remarks>
    /// Like <see cref="Phase"/> this is a default no-op.
    /// </remarks>
    public void Detail(string detail) { }
}

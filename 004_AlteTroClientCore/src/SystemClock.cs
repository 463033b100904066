namespace AlteTro.Client.Core.Rendering;

/// <summary>Monotonic milliseconds for animation and countdown timing.</summary>
public interface IClock
{
    ulong NowMs { get; }
}

/// <summary>The system monotonic clock.</summary>
public sealed class SystemClock : IClock
{
    public static readonly SystemClock Instance = new();

    public ulong NowMs => (ulong)Environment.TickCount64;
}

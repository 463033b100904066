using System;
using System.Threading;

namespace AlteTro.Client.Core;

/// <summary>Cancellable ownership of awaiting a server response: beginning a new operation cancels the previous one, and
/// <see cref="Cancel"/> or disposal cancels the current one.</summary>
public sealed class ScopedOperation : IDisposable
{
    private CancellationTokenSource? _cts;

    /// <summary>Cancels any in-flight operation and starts a new one, returning its token.</summary>
    public CancellationToken Begin()
    {
        // Begin first cancels the earlier token, so at most one operation is live and a stale
        // response wait sees cancellation.
        Cancel();
        _cts = new CancellationTokenSource();
        return _cts.Token;
    }

    public void Cancel()
    {
        // Cancelling before disposing lets holders of the old token observe the cancellation.
        // Setting the field to null afterward makes repeated Cancel or Dispose calls do nothing.
        _cts?.Cancel();
        _cts?.Dispose();
        _cts = null;
    }

    public void Dispose() => Cancel();
}

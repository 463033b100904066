using System;
using System.Collections.Generic;

namespace AlteTro.Client.Core;

/// <summary>Remembers event-subscription unsubscribe actions for deterministic teardown-and-rebuild.</summary>
public sealed class SubscriptionBag
{
    private readonly List<Action> _unsubscribes = new();

    public int Count => _unsubscribes.Count;

    public void Add(Action unsubscribe) => _unsubscribes.Add(unsubscribe);

    /// <summary>Unsubscribes everything in LIFO order; idempotent (second call is a no-op).</summary>
    public void UnsubscribeAll()
    {
        // The finally clears the list even if iteration itself throws, which is what makes a
        // second call a no-op.
        try
        {
            // Reverse order undoes subscriptions in the opposite order to how they were added.
            for (var i = _unsubscribes.Count - 1; i >= 0; i--)
            {
                // One failing unsubscribe must not stop the rest from running.
                try
                {
                    _unsubscribes[i]();
                }
                catch
                {
                    // Ignore race with Dispose or already-removed handlers.
                }
            }
        }
        finally
        {
            _unsubscribes.Clear();
        }
    }
}

namespace AlteTro.Client.Core.UI;

/// <summary>
/// One dialog verb's optimism window: committed the instant it is clicked, and marked as
/// waiting if no response lands within <see cref="Grace"/>.
///
/// <list type="bullet">
/// <item>Activation commits the verb and returns before the response arrives.</item>
/// <item>Once the response lands inside <see cref="Grace"/>, the waiting state is never
/// reached.</item>
/// <item>If the response really is slow, the verb moves to <see cref="Phase.Waiting"/> once.</item>
/// </list>
///
/// The fire gate (never two requests from one player gesture) stays in the widget. This type
/// owns only what the label says, so it can be tested in <c>dotnet test</c> without loading the
/// engine. Time is passed in for the same reason: a test scripts the clock instead of stubbing
/// one.
/// </summary>
internal sealed class PendingVerb
{
    /// <summary>How long a click may stay unanswered before the label shows it is waiting.
    /// An estimate, not a measurement.</summary>
    internal static readonly TimeSpan Grace = TimeSpan.FromMilliseconds(250);

    /// <summary>
    /// Only meaningful while Current is Locked; it is overwritten by every Commit.
    /// </summary>
    private TimeSpan _committedAt;

    /// <summary>What the button shows right now.</summary>
    internal Phase Current { get; private set; } = Phase.Idle;

    /// <summary>Whether a response is already resolving this button. True from the initial
    /// activation until the response lands.</summary>
    internal bool Inert => Current != Phase.Idle;

    /// <summary>True once the click has outlived <see cref="Grace"/> unanswered.</summary>
    internal bool Showing => Current == Phase.Waiting;

    /// <summary>Starts the window: the request just left for the server.</summary>
    internal void Commit(TimeSpan now)
    {
        // Commit does not check the current phase, so calling it again restarts the grace window
        // from now.
        _committedAt = now;
        Current = Phase.Locked;
    }

    /// <summary>
    /// Advances the window to what just happened, and says whether the label has anything to
    /// show: <c>true</c> exactly once, on the Locked to Waiting edge. Returning the edge is
    /// what keeps the widget from repainting a settled label every frame it has nothing new.
    /// </summary>
    internal bool Tick(TimeSpan now)
    {
        // Grace is inclusive. Example: committed at 1.000 s, a tick at 1.250 s goes to Waiting and
        // one at 1.249 s does not.
        if (Current != Phase.Locked || now - _committedAt < Grace)
        {
            return false;
        }

        // Only reachable from Locked, so Tick never reports a second edge until a new Commit.
        Current = Phase.Waiting;
        return true;
    }

    /// <summary>
    /// The response arrived: return the verb to idle.
    /// Returns <c>true</c> when the state changed, so the widget repaints once rather than on
    /// every redundant call.
    /// </summary>
    internal bool Resolve()
    {
        if (Current == Phase.Idle)
        {
            return false;
        }

        // The next activation must notify the server again.
        Current = Phase.Idle;
        return true;
    }

    /// <summary>
    /// Idle means free to fire, Locked means committed within grace, Waiting means still unanswered
    /// after grace.
    /// </summary>
    internal enum Phase { Idle, Locked, Waiting }
}

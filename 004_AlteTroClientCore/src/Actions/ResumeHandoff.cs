using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

#pragma warning disable SA1649 // File name should match first type name
/// <summary>
/// Outcome of an attempt to resume a session on a fresh connection after a handoff.
/// </summary>
/// <param name="Outcome">What actually happened.</param>
/// <param name="Session">
/// The <see cref="Session"/> to continue on, if any; otherwise <c>null</c>.
/// </param>
/// <param name="RejectReason">
/// Why the server refused the Resume, if it did; otherwise <c>null</c>.
/// </param>
public readonly record struct ResumeHandoff(
    ResumeHandoffOutcome Outcome,
    Session? Session,
    ResumeRejected.Types.Reason? RejectReason);
#pragma warning restore SA1649 // File name should match first type name

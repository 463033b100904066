/*
 * Outcome of a target prompt; Cancelled, declared first, is the default.
 */
namespace AlteTro.Client.Core.Chat;

public enum TargetConfirmation
{
    Cancelled,
    Confirmed,
}

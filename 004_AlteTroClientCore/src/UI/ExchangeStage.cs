/*
 * Two exchange stages; Negotiating, declared first, is the default.
 */
namespace AlteTro.Client.Core.UI;

public enum ExchangeStage
{
    Negotiating,
    Executing,
}

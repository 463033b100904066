/*
 * Builds the prompt for offering an item in a trade, reusing the shared stack wording. Max treats
 * a zero stack count as one, so the prompt's maximum is at least one and such an item needs no
 * prompt.
 */
namespace AlteTro.Client.Core.UI;

public static class TradeQuantity
{
    public static uint Max(uint stackCount)
    {
        return stackCount == 0 ? 1u : stackCount;
    }

    public static bool NeedsPrompt(uint stackCount)
    {
        return StackQuantityCopy.NeedsPrompt(Max(stackCount));
    }

    public static string Available(string itemName, uint stackCount)
    {
        return StackQuantityCopy.Available(itemName, stackCount);
    }

    public static QuantityPrompt ForItem(string itemName, uint stackCount)
    {
        return new QuantityPrompt(
            Title: "Offer Item",
            Question: "How many do you want to offer?",
            Detail: Available(itemName, stackCount),
            Note: null,
            Max: Max(stackCount),
            ConfirmLabel: "Offer");
    }
}

using AlteTro.Client.Core.Dialogue;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// How many the player means to drop out of what they hold, and the prompt that asks.
/// </summary>
/// <remarks>
/// <para>One drop carries at most <see cref="MaxPerDrop"/>; a larger stack is told the limit.</para>
/// </remarks>
public static class DropQuantity
{
    /// <summary>The most one drop can carry.</summary>
    public const uint MaxPerDrop = 255;

    /// <summary>The most one drop can set free: the whole stack, but never below one.</summary>
    public static uint Max(uint stackCount) => Math.Clamp(stackCount == 0 ? 1u : stackCount, 1u, MaxPerDrop);

    /// <summary>Whether the dialog must open instead of dropping the whole held stack at once.</summary>
    public static bool NeedsPrompt(uint stackCount) => StackQuantityCopy.NeedsPrompt(Max(stackCount));

    /// <summary>The "how many are available" line of the prompt.</summary>
    public static string Available(string itemName, uint stackCount) => StackQuantityCopy.Available(itemName, stackCount);

    /// <summary>The limit notice when the stack is larger than one drop can carry, else null.</summary>
    public static string? Limit(uint stackCount) =>
        stackCount > MaxPerDrop ? $"You can drop at most {MaxPerDrop} at a time." : null;

    /// <summary>The prompt asking how many of an item to drop.</summary>
    public static QuantityPrompt ForItem(string itemName, uint stackCount) =>
        new("Drop Item", "How many do you want to drop?", Available(itemName, stackCount), Limit(stackCount), Max(stackCount), "Drop");

    /// <summary>The prompt asking how much gold to drop.</summary>
    public static QuantityPrompt ForGold(uint gold) =>
        new("Drop Gold", "How much gold do you want to drop?",
            "You have " + StackQuantityCopy.Grouped(gold) + " gold.", null,
            Math.Max(1u, gold), "Drop");
}

namespace AlteTro.Client.Core;

/// <summary>One emote definition entry.</summary>
public sealed record EmoteEntry(uint Ordinal, string Name);

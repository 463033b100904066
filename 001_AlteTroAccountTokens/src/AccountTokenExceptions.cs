namespace AlteTro.AccountTokens;

/// <summary>Nothing usable is stored, or the storage cannot be reached right now.</summary>
public sealed class AccountTokenUnavailableException(string message, Exception? inner = null)
    : Exception(message, inner);

/// <summary>Something is stored but cannot be decoded; signing in again replaces it.</summary>
public sealed class AccountTokenUnreadableException(string message, Exception? inner = null)
    : Exception(message, inner);

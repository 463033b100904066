/*
 * Describes a token encryption scheme, identified by the number that the store writes into the
 * file.
 */
namespace AlteTro.AccountTokens;

internal interface ITokenProtector
{
    byte Scheme { get; }

    string Protect(string token);

    string Unprotect(string payload);
}

/*
 * Encrypts tokens with Windows DPAPI in the current user's scope, using a fixed entropy value, and
 * stores the result as Base64 under scheme number 1. Decrypting as another user or with different
 * entropy fails. Such failures and bad Base64 are both reported as
 * AccountTokenUnreadableException.
 */
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Text;

namespace AlteTro.AccountTokens;

[SupportedOSPlatform("windows")]
internal sealed class DpapiTokenProtector : ITokenProtector
{
    private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("AlteTro.AccountToken.v1");

    public byte Scheme => 1;

    public string Protect(string token)
    {
        var plaintext = Encoding.UTF8.GetBytes(token);
        var protected_ = ProtectedData.Protect(plaintext, Entropy, DataProtectionScope.CurrentUser);
        // The plaintext byte copy is cleared once it has been encrypted.
        CryptographicOperations.ZeroMemory(plaintext);
        return Convert.ToBase64String(protected_);
    }

    public string Unprotect(string payload)
    {
        try
        {
            var plaintext = ProtectedData.Unprotect(
                Convert.FromBase64String(payload), Entropy, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(plaintext);
        }
        catch (Exception e) when (e is CryptographicException or FormatException)
        {
            throw new AccountTokenUnreadableException(
                "The saved sign-in could not be decrypted on this computer.", e);
        }
    }
}

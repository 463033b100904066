/*
 * Encrypts tokens with AES-GCM under a key derived by HKDF-SHA256. The device secret is the input
 * key, the machine identifier is the salt, and the user name is folded into the info string. A
 * fresh key is derived for each call and cleared in a finally block. The stored form is Base64 of
 * nonce, then tag, then ciphertext, written under scheme number 2.
 */
using System.Security.Cryptography;
using System.Text;

namespace AlteTro.AccountTokens;

internal sealed class MachineKeyTokenProtector : ITokenProtector
{
    private const int NonceBytes = 12;

    private const int TagBytes = 16;

    private const int KeyBytes = 32;

    /// <summary>
    /// Bound into the GCM tag, so a blob decrypts only when the same associated data is supplied.
    /// </summary>
    private static readonly byte[] AssociatedData = Encoding.UTF8.GetBytes("LRTK2");

    private readonly byte[] _deviceSecret;

    private readonly byte[] _machineSalt;

    /// <summary>
    /// Part of the HKDF info, so different user names using the same device secret get different
    /// keys.
    /// </summary>
    private readonly string _userScope;

    internal MachineKeyTokenProtector(byte[] deviceSecret, byte[] machineSalt, string userScope)
    {
        _deviceSecret = deviceSecret;
        _machineSalt = machineSalt;
        _userScope = userScope;
    }

    internal static MachineKeyTokenProtector CreateDefault()
        => new(DeviceKeyMaterial.LoadOrCreateDeviceSecret(), DeviceKeyMaterial.MachineSalt(), Environment.UserName);

    public byte Scheme => 2;

    private byte[] DeriveKey()
    {
        return HKDF.DeriveKey(
            HashAlgorithmName.SHA256,
            _deviceSecret,
            KeyBytes,
            _machineSalt,
            Encoding.UTF8.GetBytes("AlteTro.AccountToken.v1|" + _userScope));
    }

    public string Protect(string token)
    {
        var key = DeriveKey();

        try
        {
            var plaintext = Encoding.UTF8.GetBytes(token);
            // A new random 12-byte nonce is used for each encryption, since a GCM nonce must not
            // repeat under one key. The nonce travels at the front of the blob.
            var nonce = RandomNumberGenerator.GetBytes(NonceBytes);
            var ciphertext = new byte[plaintext.Length];
            var tag = new byte[TagBytes];

            using (var aesGcm = new AesGcm(key, TagBytes))
            {
                aesGcm.Encrypt(nonce, plaintext, ciphertext, tag, AssociatedData);
            }

            CryptographicOperations.ZeroMemory(plaintext);

            // Example: a 40-byte token gives a 12 + 16 + 40 = 68-byte blob, which Base64 turns
            // into 92 characters.
            var blob = new byte[NonceBytes + TagBytes + ciphertext.Length];
            nonce.CopyTo(blob, 0);
            tag.CopyTo(blob, NonceBytes);
            ciphertext.CopyTo(blob, NonceBytes + TagBytes);
            return Convert.ToBase64String(blob);
        }
        finally
        {
            CryptographicOperations.ZeroMemory(key);
        }
    }

    public string Unprotect(string payload)
    {
        var key = DeriveKey();

        try
        {
            byte[] blob;
            try
            {
                blob = Convert.FromBase64String(payload);
            }
            catch (FormatException e)
            {
                throw new AccountTokenUnreadableException("The saved sign-in file is corrupt.", e);
            }

            // A 28-byte blob has an empty ciphertext. If its tag verifies, it yields an empty
            // string, which the store's Validated then rejects.
            if (blob.Length < NonceBytes + TagBytes)
            {
                throw new AccountTokenUnreadableException("The saved sign-in file is truncated.");
            }

            var nonce = blob.AsSpan(0, NonceBytes);
            var tag = blob.AsSpan(NonceBytes, TagBytes);
            var ciphertext = blob.AsSpan(NonceBytes + TagBytes);
            var plaintext = new byte[ciphertext.Length];

            try
            {
                using var aesGcm = new AesGcm(key, TagBytes);
                aesGcm.Decrypt(nonce, ciphertext, tag, plaintext, AssociatedData);
            }
            catch (CryptographicException e)
            {
                // A tag mismatch can come from a different device secret, machine identifier or
                // user name, or from an altered file; all are reported alike.
                throw new AccountTokenUnreadableException(
                    "The saved sign-in was not created on this computer.", e);
            }

            var result = Encoding.UTF8.GetString(plaintext);
            CryptographicOperations.ZeroMemory(plaintext);
            return result;
        }
        finally
        {
            CryptographicOperations.ZeroMemory(key);
        }
    }
}

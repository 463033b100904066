/*
 * Wraps three account-linking GraphQL operations: checking credentials against a legacy account,
 * confirming a pending link, and querying the account's lockout status. Each public method builds
 * its variables, sends a fixed document through GraphqlClient, and unwraps the response envelope
 * down to one result object. A missing envelope level gives null rather than an exception. A
 * validation result carries a LinkToken, the same kind of value ConfirmLinkAsync sends as its
 * linkToken variable, so validation comes before confirmation. Transport and HTTP errors are not
 * caught here and reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlteTro.Launcher.Utilities
{
    public class LinkableCharacter
    {
        public string Name { get; set; }
        public string Class { get; set; }
        public int Level { get; set; }
    }

    /// <summary>
    /// Outcome of a credential check. AttemptsRemaining and LockoutMinutes are nullable, so they
    /// stay null whenever the reply omits them or sends null for them.
    /// </summary>
    public class ValidationResult
    {
        public bool Success { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public LinkableCharacter Character { get; set; }
        public string LinkToken { get; set; }
        public int? AttemptsRemaining { get; set; }
        public int? LockoutMinutes { get; set; }
    }

    public class LinkConfirmResult
    {
        public bool Success { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// LockoutExpiresAt is kept as the raw string from the reply; nothing in this class parses it
    /// into a date.
    /// </summary>
    public class AccountLinkingStatus
    {
        public bool IsLockedOut { get; set; }
        public string LockoutExpiresAt { get; set; }
        public int RecentAttemptCount { get; set; }
        public int AttemptsRemaining { get; set; }
    }

    /// <summary>
    /// These envelope types mirror the JSON nesting. GraphqlClient deserializes case-insensitively,
    /// so camelCase keys such as validateLegacyCredentials bind to these PascalCase properties
    /// without attributes.
    /// </summary>
    public class ValidateCredentialsResponse
    {
        public ValidateCredentialsData Data { get; set; }
    }

    public class ValidateCredentialsData
    {
        public ValidationResult ValidateLegacyCredentials { get; set; }
    }

    public class ConfirmLinkResponse
    {
        public ConfirmLinkData Data { get; set; }
    }

    public class ConfirmLinkData
    {
        public LinkConfirmResult ConfirmCharacterLink { get; set; }
    }

    public class LinkingStatusResponse
    {
        public LinkingStatusData Data { get; set; }
    }

    public class LinkingStatusData
    {
        public SelfWithLinkingStatus Self { get; set; }
    }

    public class SelfWithLinkingStatus
    {
        public AccountLinkingStatus LinkingStatus { get; set; }
    }

    public static class CharacterLinkingClient
    {
        private const string ValidateCredentialsMutation = @"
        mutation ValidateLegacyCredentials($username: String!, $password: String!) {
            validateLegacyCredentials(username: $username, password: $password) {
                success
                errorCode
                errorMessage
                character {
                    name
                    class
                    level
                }
                linkToken
                attemptsRemaining
                lockoutMinutes
            }
        }
    ";

        private const string ConfirmLinkMutation = @"
        mutation ConfirmCharacterLink($linkToken: String!, $password: String!) {
            confirmCharacterLink(linkToken: $linkToken, password: $password) {
                success
                errorCode
                errorMessage
            }
        }
    ";

        private const string LinkingStatusQuery = @"
        query GetLinkingStatus {
            self {
                linkingStatus {
                    isLockedOut
                    lockoutExpiresAt
                    recentAttemptCount
                    attemptsRemaining
                }
            }
        }
    ";

        public static async Task<ValidationResult> ValidateCredentialsAsync(string username, string password)
        {
            var variables = new Dictionary<string, object> { { "username", username }, { "password", password } };
            var resp = await GraphqlClient.QueryAsync<ValidateCredentialsResponse>(ValidateCredentialsMutation, variables).ConfigureAwait(false);
            // A null deserialized response, missing data or a missing field all yield null here
            // instead of throwing, so callers must null-check the result before reading Success.
            return resp?.Data?.ValidateLegacyCredentials;
        }

        public static async Task<LinkConfirmResult> ConfirmLinkAsync(string linkToken, string password)
        {
            var variables = new Dictionary<string, object> { { "linkToken", linkToken }, { "password", password } };
            var resp = await GraphqlClient.QueryAsync<ConfirmLinkResponse>(ConfirmLinkMutation, variables).ConfigureAwait(false);
            return resp?.Data?.ConfirmCharacterLink;
        }

        /// <summary>
        /// Takes no variables, so the single-argument overload sends a body holding only the query.
        /// Self is also null-checked because it sits one level deeper than the other results.
        /// </summary>
        public static async Task<AccountLinkingStatus> GetLinkingStatusAsync()
        {
            var resp = await GraphqlClient.QueryAsync<LinkingStatusResponse>(LinkingStatusQuery).ConfigureAwait(false);
            return resp?.Data?.Self?.LinkingStatus;
        }
    }
}

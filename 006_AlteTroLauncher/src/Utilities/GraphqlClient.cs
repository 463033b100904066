/*
 * Posts a GraphQL document to the service API with the current access token and deserializes the
 * JSON reply into the caller's envelope type.
 */
using AlteTro.Launcher.Utilities;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace AlteTro.Launcher.Utilities
{
    public static class GraphqlClient
    {
        public static async Task<T> QueryAsync<T>(string query)
        {
            return await QueryAsync<T>(query, null).ConfigureAwait(false);
        }

        public static async Task<T> QueryAsync<T>(string query, Dictionary<string, object> variables)
        {
            // A fresh client is created for each call and disposed when the method returns. It
            // carries the launcher version header from HttpClientFactory plus the bearer token set
            // below.
            using var httpClient = HttpClientFactory.Create();
            var accessToken = await Token.TryGetAccessTokenAsync().ConfigureAwait(false);
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            // Normalize to a single-line query and, when supplied, include a variables
            // object so parameterized documents (e.g. account-linking validate/confirm
            // carrying a link token) send key-value variables the API actually resolves.
            var payload = new Dictionary<string, object>
            {
                { "query", query.Replace("\n", " ") }
            };
            // The variables key is left out entirely when there are none, which is how the
            // query-only overload sends plain queries.
            if (variables != null)
            {
                payload["variables"] = variables;
            }

            var content = new StringContent(
                System.Text.Json.JsonSerializer.Serialize(payload),
                System.Text.Encoding.UTF8,
                "application/json");

            var response = await httpClient.PostAsync(AppConfig.ServiceApiBaseUrl + "/graphql", content).ConfigureAwait(false);

            // A non-success status throws HttpRequestException here. GraphQL errors inside a 2xx
            // reply pass through and only show up as null fields in the result.
            response.EnsureSuccessStatusCode();

            var json = await response.Content.ReadAsStringAsync();
            // Case-insensitive matching lets PascalCase envelope properties bind to camelCase
            // keys.
            var options = new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = true };

            return System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
        }
    }
}

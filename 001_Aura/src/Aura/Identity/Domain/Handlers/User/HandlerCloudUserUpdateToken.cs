/*
 * As a MediatR request handler, reads the first local user, posts that user's cloud user id and
 * refresh token to the cloud token-refresh endpoint, and writes any new token pair back to the
 * same user. The base URL is resolved on each call: a non-empty value from the settings service
 * wins over the configured ServiceUrl. PostAsync performs the HTTP exchange and returns the raw
 * JSON, which Handle deserializes case-insensitively. A failed local read stops the handler before
 * any network call is made.
 */
using Microsoft.Extensions.Configuration;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Domain.Services.Entities;
using Aura.Identity.Domain.Configurations;
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Aura.Identity.Domain.Services;
using System.Net.Http;

namespace Aura.Identity.Domain.Handlers.User
{
    /// <summary>
    /// Refreshes the tokens of the first local user through the cloud service and saves the new
    /// pair locally.
    /// </summary>
    public class HandlerCloudUserUpdateToken : IRequestHandler<RequestCloudUserUpdateToken, BaseResponse<ResponseToken>>
    {
        private readonly IUserServiceM _userService;

        private readonly CloudServiceSetttings _cloudServiceSetttings;
        private readonly IIdentityCloudSettingsConfigurationService _cloudSettingsConfigurationService;

        public HandlerCloudUserUpdateToken(IUserServiceM userService
        , IConfiguration configuration, IIdentityCloudSettingsConfigurationService cloudSettingsConfigurationService)
        {
            _userService = userService;
            _cloudSettingsConfigurationService = cloudSettingsConfigurationService;
            // The settings section is read once, when the handler is built; only the service URL
            // is read again on each Handle.
            _cloudServiceSetttings = cloudSettingsConfigurationService.GetSectionCloudSettings(configuration);
        }

        public async Task<BaseResponse<ResponseToken>> Handle(RequestCloudUserUpdateToken request, CancellationToken cancellationToken)
        {
            var readResult = await _userService.ReadFirstUserAsync();
            // A refresh token and a cloud user id must both be present, since they are the only
            // inputs the cloud call needs.
            if (!(readResult.IsOk() && readResult.Payload != null && readResult.Payload.RefreshToken != null && readResult.Payload.CloudUserId != null))
            {
                // The failure is returned as an unsuccessful response with a null payload rather
                // than thrown, and no HTTP request is sent.
                return new BaseResponse<ResponseToken>(false, null, "Error in read user");
            }
            var refreshToken = readResult.Payload.RefreshToken;
            var cloudUserId = readResult.Payload.CloudUserId;

            var ser = _cloudSettingsConfigurationService.ReadServiceUrl();
            // The base URL and the UpdateToken path are joined with no separator, so a base A and
            // a path B give AB, and any slash must come from the settings.
            var result = await PostAsync(
                $"{ ((!string.IsNullOrEmpty(ser)) ? ser : _cloudServiceSetttings.ServiceUrl)}" +
                $"{_cloudServiceSetttings.UpdateToken}"
                , cloudUserId, refreshToken);

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true, // Ignore case
                ReadCommentHandling = JsonCommentHandling.Skip, // Ignore comments
                AllowTrailingCommas = true // Ignore trailing commas
            };

            // A JSON body of null deserializes to null; the check below keeps it from reaching the
            // update, but that null is still returned to the caller.
            var responseToken = JsonSerializer.Deserialize<BaseResponse<ResponseToken>>(result, options);
            // Only the tokens change; the stored cloud user id and role level are written back as
            // they were.
            if (responseToken != null && responseToken.Success && responseToken.Response != null)
                await _userService.UpdateTokenAsync(
                    new UpdateUserTokenData(
                        readResult.Payload.Id
                        , readResult.Payload.CompanyId
                        , readResult.Payload.Email
                        , readResult.Payload.FirstName
                        , readResult.Payload.SecondName
                        , responseToken.Response.Token
                        , responseToken.Response.RefreshToken
                        , readResult.Payload.CloudUserId,
                        readResult.Payload.RoleLevel));

            // On failure the cloud reply is still returned and the local tokens stay as they were.
            return responseToken;
        }

        public async Task<string> PostAsync(string postUrl, string cloudUserId, string refreshToken)
        {
            using (var client = new HttpClient())
            {
                // With default serializer options the property names go out as UserId and
                // RefreshToken, in exactly that casing.
                var payload = new { UserId = cloudUserId, RefreshToken = refreshToken };
                var content = new StringContent(JsonSerializer.Serialize(payload), Encoding.UTF8, "application/json");
                Console.WriteLine("user login url: " + postUrl);
                var response = await client.PostAsync(postUrl, content);
                // A non-success status throws HttpRequestException, which leaves Handle before the
                // local tokens are touched.
                response.EnsureSuccessStatusCode();

                var jsonResponse = await response.Content.ReadAsStringAsync();
                return jsonResponse;

            }
        }
    }
}

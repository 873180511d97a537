/*
 * Completes a third-party sign-in by forwarding the provider token to the cloud service and
 * mirroring the result locally. The request's type picks the endpoint, the token is posted as
 * JSON, and the reply is parsed as a token response. When both that reply and the read of the
 * first local user succeed, the cloud tokens, user id and role level are written onto that local
 * record. A preset directory named by the cloud user id is then ensured. The cloud response is
 * returned either way.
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
    public class HandlerRequestCloudUserGoogleThirdLogin : IRequestHandler<RequestCloudUserGoogleThirdLogin, BaseResponse<ResponseToken>>
    {
        private readonly IUserServiceM _userService;

        private readonly CloudServiceSetttings _cloudServiceSetttings;
        private readonly IIdentityCloudSettingsConfigurationService _cloudSettingsConfigurationService;

        public HandlerRequestCloudUserGoogleThirdLogin(IUserServiceM userService
        , IConfiguration configuration, IIdentityCloudSettingsConfigurationService cloudSettingsConfigurationService)
        {
            _userService = userService;
            _cloudSettingsConfigurationService = cloudSettingsConfigurationService;
            _cloudServiceSetttings = cloudSettingsConfigurationService.GetSectionCloudSettings(configuration);
        }

        public async Task<BaseResponse<ResponseToken>> Handle(RequestCloudUserGoogleThirdLogin request, CancellationToken cancellationToken)
        {
            var ser = _cloudSettingsConfigurationService.ReadServiceUrl();
            var thiredlogin = (!string.IsNullOrEmpty(ser)) ? ser : _cloudServiceSetttings.ServiceUrl;
            // Google is the default endpoint, so any type other than 1 or 2 also goes to
            // GoogleThirdLogin. Example: type 2 selects WechatThirdLogin, while type 0 or 3 stays
            // on Google.
            string url = thiredlogin + _cloudServiceSetttings.GoogleThirdLogin;
            if (request.type == 1)
            {
                url = thiredlogin + _cloudServiceSetttings.GoogleThirdLogin;

            }
            else if (request.type == 2)
            {
                url = thiredlogin + _cloudServiceSetttings.WechatThirdLogin;
            }
            var result = await PostAsync(url, request.Token);

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true, // Ignore case
                ReadCommentHandling = JsonCommentHandling.Skip, // Ignore comments
                AllowTrailingCommas = true // Ignore trailing commas
            };

            var responseToken = JsonSerializer.Deserialize<BaseResponse<ResponseToken>>(result, options);

            // The first stored user is updated, not one matched to the signed-in account.
            var readResult = await _userService.ReadFirstUserAsync();
            if (readResult.IsOk() && responseToken.Success)
            {
                // Local id, company, e-mail and names pass through as read. Only the token fields,
                // cloud user id and role level come from the cloud reply.
                await _userService.UpdateTokenAsync(
                    new UpdateUserTokenData(
                        readResult.Payload.Id
                        , readResult.Payload.CompanyId
                        , readResult.Payload.Email
                        , readResult.Payload.FirstName
                        , readResult.Payload.SecondName
                        , responseToken.Response.Token
                        , responseToken.Response.RefreshToken
                        , responseToken.Response.ResponseUser.Id.ToString(),
                        responseToken.Response.ResponseUser.RoleLevel));

                //ensure the user's preset table directory is created
                UserPresetDirectoryInitializer.EnsureCreated(responseToken.Response.ResponseUser.Id.ToString());
            }

            return responseToken;
        }


        /// <summary>
        /// Posts the provider token under the key Token and returns the raw response body.
        /// </summary>
        public async Task<string> PostAsync(string postUrl, string token)
        {
            using (var client = new HttpClient())
            {
                var payload = new { Token = token };
                var content = new StringContent(JsonSerializer.Serialize(payload), Encoding.UTF8, "application/json");

                var response = await client.PostAsync(postUrl, content);
                // A non-success status throws HttpRequestException, so neither the parse nor the
                // local update runs.
                response.EnsureSuccessStatusCode();

                var jsonResponse = await response.Content.ReadAsStringAsync();
                return jsonResponse;

            }
        }
    }
}

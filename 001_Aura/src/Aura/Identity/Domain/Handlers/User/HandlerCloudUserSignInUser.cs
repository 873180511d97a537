/*
 * Signs a user in against the cloud service and mirrors the issued tokens into the local user
 * store. Handle posts the e-mail and password to the login endpoint, parses the reply as a token
 * response, then reads the first local user. Only when that read and the sign-in both succeed does
 * it write the cloud tokens, cloud user id and role level onto that record. It then ensures a
 * preset directory named by the cloud user id exists. The cloud response is returned whether or
 * not the local update ran.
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
    public class HandlerCloudUserSignInUser : IRequestHandler<RequestCloudUserSignInInner, BaseResponse<ResponseToken>>
    {
        private readonly IUserServiceM _userService;

        private readonly CloudServiceSetttings _cloudServiceSetttings;

        private readonly IIdentityCloudSettingsConfigurationService _cloudSettingsConfigurationService;

        public HandlerCloudUserSignInUser(IUserServiceM userService
        , IConfiguration configuration, IIdentityCloudSettingsConfigurationService cloudSettingsConfigurationService)
        {
            _userService = userService;
            _cloudSettingsConfigurationService = cloudSettingsConfigurationService;
            _cloudServiceSetttings = cloudSettingsConfigurationService.GetSectionCloudSettings(configuration);
        }

        public async Task<BaseResponse<ResponseToken>> Handle(RequestCloudUserSignInInner request, CancellationToken cancellationToken)
        {
            var ser = _cloudSettingsConfigurationService.ReadServiceUrl();

            var result = await PostAsync(
                $"{ ((!string.IsNullOrEmpty(ser) )? ser :_cloudServiceSetttings.ServiceUrl)}" +
                $"{_cloudServiceSetttings.UserLogin}"
                , request.RequestOuter.Email, request.RequestOuter.Password);

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true, // Ignore case
                ReadCommentHandling = JsonCommentHandling.Skip, // Ignore comments
                AllowTrailingCommas = true // Ignore trailing commas
            }; 

            var responseToken = JsonSerializer.Deserialize<BaseResponse<ResponseToken>>(result, options);

            // The local record is the first one the service returns, not one matched to the
            // request's e-mail.
            var readResult = await _userService.ReadFirstUserAsync();
            if (readResult.IsOk() && responseToken.Success)
            {
                // Id, company, e-mail and names are passed back as read from the local record. The
                // tokens, cloud user id and role level come from the cloud reply.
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

        public async Task<string> PostAsync(string postUrl, string email, string password)
        {
            using (var client = new HttpClient())
            {
                var payload = new { Email = email, Password = password };
                var content = new StringContent(JsonSerializer.Serialize(payload), Encoding.UTF8, "application/json");
                // The login URL is written to standard output on every attempt.
                Console.WriteLine("user login url: " + postUrl);
                var response = await client.PostAsync(postUrl, content);
                // A non-success status throws HttpRequestException before any local update, so
                // Handle returns no response in that case.
                response.EnsureSuccessStatusCode();

                var jsonResponse = await response.Content.ReadAsStringAsync();
                return jsonResponse;

            }
        }
    }
}

/*
 * Asks the cloud service to send a registration code. The request's e-mail is posted as JSON to
 * the UserRegisterCode endpoint, and the reply becomes the handler's result. The endpoint is
 * appended to ReadServiceUrl when that returns text, and to the configured ServiceUrl otherwise.
 * Settings are resolved once in the constructor, while the override URL is read on each call.
 */
using Microsoft.Extensions.Configuration;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.API.Contract.Responses;
using Aura.Identity.Domain.Configurations;
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using System.Text.Json;
using Aura.Identity.Domain.Services;
using System.Net.Http;
using System.Text;

namespace Aura.Identity.Domain.Handlers.User
{
    public class HandlerCloudUserRegisterCode : IRequestHandler<RequestCloudUserRegisterCodeInner, BaseResponse>
    {
        private readonly CloudServiceSetttings _cloudServiceSetttings;
        private readonly IIdentityCloudSettingsConfigurationService _cloudSettingsConfigurationService;

        public HandlerCloudUserRegisterCode(IConfiguration configuration, IIdentityCloudSettingsConfigurationService cloudSettingsConfigurationService)
        {
            _cloudSettingsConfigurationService = cloudSettingsConfigurationService;
            _cloudServiceSetttings = cloudSettingsConfigurationService.GetSectionCloudSettings(configuration);
        }

        public async Task<BaseResponse> Handle(RequestCloudUserRegisterCodeInner request, CancellationToken cancellationToken)
        {
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true, // Ignore case
                ReadCommentHandling = JsonCommentHandling.Skip, // Ignore comments
                AllowTrailingCommas = true // Ignore trailing commas
            };
            var ser = _cloudSettingsConfigurationService.ReadServiceUrl();
            var result = await PostAsync(
                $"{((!string.IsNullOrEmpty(ser)) ? ser : _cloudServiceSetttings.ServiceUrl)}{_cloudServiceSetttings.UserRegisterCode}"
                , request.RequestOuter.Email);
            // The body is parsed with the generic user-response shape and returned through the
            // declared non-generic BaseResponse type, so callers see it as that base type.
            return JsonSerializer.Deserialize<BaseResponse<ResponseUser>>(result, options);
        }


        /// <summary>
        /// Returns the raw response body for Handle to deserialize.
        /// </summary>
        public async Task<string> PostAsync(string postUrl, string email)
        {
            using (var client = new HttpClient())
            {
                var payload = new { Email = email };
                var content = new StringContent(JsonSerializer.Serialize(payload), Encoding.UTF8, "application/json");

                var response = await client.PostAsync(postUrl, content);
                // A non-success status throws HttpRequestException, so the service's error body is
                // not returned.
                response.EnsureSuccessStatusCode();

                var jsonResponse = await response.Content.ReadAsStringAsync();
                return jsonResponse;

            }
        }
    }
}

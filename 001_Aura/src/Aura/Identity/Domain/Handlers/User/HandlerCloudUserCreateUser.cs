/*
 * Registers a cloud user in two HTTP steps, handled through MediatR. First the e-mail and code are
 * posted to the code-check endpoint. A response whose Success is false is returned at once with
 * its error message, and no signup happens. Otherwise the user's fields go to the signup endpoint,
 * and the reply is deserialized as the handler's result. Both URLs start from ReadServiceUrl when
 * it returns text, and from the configured ServiceUrl otherwise.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.API.Contract.Responses;
using Aura.Identity.Domain.Configurations;
using Aura.Identity.Domain.Services;
using MediatR;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace Aura.Identity.Domain.Handlers.User
{
    public class HandlerCloudUserCreateUser : IRequestHandler<RequestCloudUserCreateUserInner, BaseResponse<ResponseUser>>
    {
        private readonly CloudServiceSetttings _cloudServiceSetttings;

        private readonly IIdentityCloudSettingsConfigurationService _cloudSettingsConfigurationService;

        public HandlerCloudUserCreateUser(IConfiguration configuration, IIdentityCloudSettingsConfigurationService cloudSettingsConfigurationService)
        {
            _cloudSettingsConfigurationService = cloudSettingsConfigurationService;
            // The settings section is resolved once, in the constructor, while the service URL
            // override is read again on every Handle call.
            _cloudServiceSetttings = cloudSettingsConfigurationService.GetSectionCloudSettings(configuration);
        }

        public async Task<BaseResponse<ResponseUser>> Handle(RequestCloudUserCreateUserInner request, CancellationToken cancellationToken)
        {
            // Case-insensitive matching lets camelCase JSON from the service fill the PascalCase
            // response properties.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true, // Ignore case
                ReadCommentHandling = JsonCommentHandling.Skip, // Ignore comments
                AllowTrailingCommas = true // Ignore trailing commas
            };

            var ser = _cloudSettingsConfigurationService.ReadServiceUrl();
            var baseUrl = (!string.IsNullOrEmpty(ser)) ? ser : _cloudServiceSetttings.ServiceUrl;

            // The endpoint setting is appended with no separator, so either the base URL or the
            // path must carry the slash.
            var preResult = await PostValiateEmailCodeAsync(
                $"{baseUrl}" +
                $"{_cloudServiceSetttings.UserRegisterCodeCheck}"
                , request.RequestOuter.Email, request.RequestOuter.Code);
            var preBaseResponse = JsonSerializer.Deserialize<BaseResponse>(preResult, options);
            if (!preBaseResponse.Success)
            {
                return new BaseResponse<ResponseUser>(false, null, preBaseResponse.ErrorMessage);
            }
            var result = await PostAsync(
                    $"{baseUrl}{_cloudServiceSetttings.UserSignup}"
                    , request.RequestOuter.FirstName
                    , request.RequestOuter.SecondName
                    , request.RequestOuter.Email
                    , request.RequestOuter.Password
                    , request.RequestOuter.GoogleSub
                    , request.RequestOuter.WechatOpenId
                    , request.RequestOuter.RoleLevel
                    , request.RequestOuter.Country
                );

            return JsonSerializer.Deserialize<BaseResponse<ResponseUser>>(result, options);
        }


        /// <summary>
        /// Sends the user fields nested under adminRole and the company-level fields at the top
        /// level, with fixed placeholder text for company name and address.
        /// </summary>
        public async Task<string> PostAsync(string postUrl, string firstName, string secondName, string email, string password, string googleSub, string wechatOpenId, int? roleLevel, int? country)
        {
            using (var client = new HttpClient())
            {
                var adminrole = new
                {
                    firstName,
                    secondName,
                    email,
                    password,
                    googleSub,
                    wechatOpenId,
                    roleLevel,
                };
                var payload = new
                {
                    companyName = "slice user no description",
                    country = (country == null) ? 35 : (int)country,
                    address = "slice user unknown address",
                    email,
                    adminRole = adminrole,
                }; 
                // Default serializer options keep member names as declared. Keys therefore go out
                // as firstName, adminRole and so on, while the code check sends Email and Code.
                var content = new StringContent(JsonSerializer.Serialize(payload), Encoding.UTF8, "application/json");

                var response = await client.PostAsync(postUrl, content);
                // Any non-success status throws HttpRequestException, so error bodies are never
                // deserialized and the exception leaves Handle.
                response.EnsureSuccessStatusCode();

                var jsonResponse = await response.Content.ReadAsStringAsync();
                return jsonResponse;

            }
        }

        /// <summary>
        /// Posts the e-mail and code as JSON and returns the raw body. Handle reads only Success
        /// and ErrorMessage from it.
        /// </summary>
        public async Task<string> PostValiateEmailCodeAsync(string postUrl, string email, string code)
        {
            using (var client = new HttpClient())
            {
                var payload = new { Email = email, Code = code };
                var content = new StringContent(JsonSerializer.Serialize(payload), Encoding.UTF8, "application/json");

                var response = await client.PostAsync(postUrl, content);
                response.EnsureSuccessStatusCode();

                var jsonResponse = await response.Content.ReadAsStringAsync();
                return jsonResponse;

            }
        }
    }
}

/*
 * Deletes a project on a remote cloud service. It takes the bearer token of the first stored user,
 * posts the project id as a JSON payload to the configured delete endpoint, and deserializes the
 * reply into a BaseResponse. The cloud settings are read once in the constructor, while the base
 * URL is resolved on each request. That resolution prefers the URL stored by the settings service
 * and falls back to the configured one. A missing user or token, an HTTP 401, 403 or 400, or any
 * exception all produce a failed response.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Configurations;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Printing.Domain.Entities;
using Aura.Util;
using MediatR;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.Text;
using System.Text.Json;

namespace Aura.Monolith.Domain.Handlers.Project
{
    public class HandlerDeleteSyncProject : IRequestHandler<RequestDeleteSyncProject, BaseResponse>
    {
        private readonly CloudServiceSetttings _cloudServiceSetttings;
        private readonly ICloudSettingsConfigurationService _cloudSettingsConfigurationService;
        private readonly IUserServiceM _userService;

        public HandlerDeleteSyncProject(IConfiguration configuration, ICloudSettingsConfigurationService cloudSettingsConfigurationService, IUserServiceM userService)
        {
            _cloudSettingsConfigurationService = cloudSettingsConfigurationService;
            // Settings are captured once at construction, so later configuration changes to
            // ProjectDelete or ServiceUrl are not seen by this instance.
            _cloudServiceSetttings = cloudSettingsConfigurationService.GetSectionCloudSettings(configuration);
            _userService = userService;
        }

        public async Task<BaseResponse> Handle(RequestDeleteSyncProject request, CancellationToken cancellationToken)
        {
            try
            {
                BaseResponse<string> tokenResult = await ReadTokenAsync();
                if (tokenResult.Success == false)
                {
                    return new BaseResponse(false, tokenResult.ErrorMessage);
                }

                // This is non-null because ReadTokenAsync succeeds only with a non-blank token.
                string token = tokenResult.Response!;
                // The endpoint path is appended to the base URL with no separator, so the slash
                // between them must already be present in one of the two settings.
                string jsonResult = await PostAsync(GetBaseUrl() + _cloudServiceSetttings.ProjectDelete, request.Id, token);
                // These options ignore property casing, skip comments and accept trailing commas,
                // so slightly irregular service JSON still maps onto BaseResponse.
                var jsonSerializerOptions = new JsonSerializerOptions() { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

                // A literal JSON null is replaced by a failure. A body that is not JSON, such as
                // an error page, throws a JsonException, which the catch below turns into a failed
                // response.
                BaseResponse serviceResponse = JsonSerializer.Deserialize<BaseResponse>(jsonResult, jsonSerializerOptions) ?? new BaseResponse(false, "Invalid response.");
                return serviceResponse;
            }
            catch (Exception e)
            {
                return new BaseResponse(false, e.Message);
            }
        }

        private string GetBaseUrl()
        {
            // A null or empty stored URL falls back to the ServiceUrl from configuration.
            string url = _cloudSettingsConfigurationService.ReadServiceUrl();
            if (string.IsNullOrEmpty(url))
            {
                return _cloudServiceSetttings.ServiceUrl;
            }

            return url;
        }

        private async Task<BaseResponse<string>> ReadTokenAsync()
        {
            // The token always comes from the first user the service returns; the request itself
            // does not choose a user.
            RequestResult<MonolithUser?> userResult = await _userService.ReadFirstUserAsync();
            if (userResult.IsOk() == false || userResult.Payload == null)
            {
                return new BaseResponse<string>(false, null, errorMessage: "User not found.");
            }

            if (string.IsNullOrWhiteSpace(userResult.Payload.Token))
            {
                return new BaseResponse<string>(false, null, errorMessage: "User token not found.");
            }

            BaseResponse<string> response = new BaseResponse<string>(true, userResult.Payload.Token);
            return response;
        }

        private static async Task<string> PostAsync(string postUrl, Guid projectId, string token)
        {
            // A new client is created for each call and disposed when the method returns.
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);

            // The project id is wrapped in Payload<Guid> and serialized with default options.
            var vdata = JsonSerializer.Serialize(new Payload<Guid>(projectId));
            var content = new StringContent(vdata, Encoding.UTF8, "application/json");

            var response = await client.PostAsync(postUrl, content);
            string responseString = await response.Content.ReadAsStringAsync();
            // A 401, 403 or 400 is replaced with failure JSON so Handle reads a known shape. Every
            // other status, including 404 and 500, passes the raw body through for Handle to
            // deserialize.
            switch (response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    return JsonSerializer.Serialize(new BaseResponse(false, "Unauthorized"));
                case HttpStatusCode.Forbidden:
                    return JsonSerializer.Serialize(new BaseResponse(false, "Forbidden"));
                case HttpStatusCode.BadRequest:
                    return JsonSerializer.Serialize(new BaseResponse(false, "BadRequest"));
                default:
                    return responseString;
            }
        }
    }
}

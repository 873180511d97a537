/*
 * Sends a forgot-password code request for one email to the cloud identity service and returns its
 * parsed JSON reply. Handle builds the target URL from the stored service URL, or the configured
 * one when that is empty, plus the configured code path. PostAsync then sends the email as a JSON
 * body and hands back the raw response text.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.API.Contract.Responses;
using System.Text.Json;
using Aura.Identity.Domain.Configurations;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using Aura.Identity.Domain.Services;

namespace Aura.Identity.Domain.Handlers.User;

public class HandlerCloudUserForgetPasswordCode : IRequestHandler<RequestCloudUserForgetPasswordCodeInner, BaseResponse>
{
	private readonly CloudServiceSetttings _cloudServiceSetttings;
	private readonly IIdentityCloudSettingsConfigurationService _cloudSettingsConfigurationService;
	public HandlerCloudUserForgetPasswordCode(IConfiguration configuration,
		IIdentityCloudSettingsConfigurationService cloudSettingsConfigurationService)
	{
		_cloudSettingsConfigurationService = cloudSettingsConfigurationService;
		_cloudServiceSetttings = cloudSettingsConfigurationService
			.GetSectionCloudSettings(configuration);
	}
	public async Task<BaseResponse> Handle(RequestCloudUserForgetPasswordCodeInner request, CancellationToken cancellationToken)
	{
		var options = new JsonSerializerOptions
		{
			PropertyNameCaseInsensitive = true,
			ReadCommentHandling = JsonCommentHandling.Skip,
			AllowTrailingCommas = true,
		};
		// A non-empty stored URL wins, and a null or empty one falls back to ServiceUrl from
		// settings. For example, a stored "" with the path "/code" gives ServiceUrl + "/code".
		string currentUrl = _cloudSettingsConfigurationService.ReadServiceUrl();
		var content = await PostAsync(
			$"{(!string.IsNullOrEmpty(currentUrl) ? currentUrl : _cloudServiceSetttings.ServiceUrl)}"
				+ $"{_cloudServiceSetttings.UserForgetPasswordCode}", request.RequestOuter.Email);
		return JsonSerializer.Deserialize<BaseResponse<ResponseUser?>>(content, options)!;
	}
	public async Task<string> PostAsync(string postUrl, string email)
	{
		using var client = new HttpClient();
		var json = JsonSerializer.Serialize(new { Email = email });
		var data = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
		var response = await client.PostAsync(postUrl, data);
		// Throws HttpRequestException on any non-2xx status, so a rejected request reaches the
		// caller as an exception rather than as a failed BaseResponse.
		response.EnsureSuccessStatusCode();
		return await response.Content.ReadAsStringAsync();
	}
}

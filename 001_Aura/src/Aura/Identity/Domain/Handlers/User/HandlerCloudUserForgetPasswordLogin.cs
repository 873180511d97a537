/*
 * Resets a cloud user's password in two calls to the cloud identity service. Handle picks one base
 * URL and first posts the email and code to the check path. If that check fails it stops and
 * returns the check's error message. Only after a passing check does it post the email, code and
 * new password to the login path, and that reply is parsed into a token response.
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

public class HandlerCloudUserForgetPasswordLogin : IRequestHandler<RequestCloudUserForgetPasswordLoginInner, BaseResponse<ResponseToken?>>
{
	private readonly CloudServiceSetttings _cloudServiceSetttings;
	private readonly IIdentityCloudSettingsConfigurationService _cloudSettingsConfigurationService;
	public HandlerCloudUserForgetPasswordLogin(IConfiguration configuration,
		IIdentityCloudSettingsConfigurationService cloudSettingsConfigurationService)
	{
		_cloudSettingsConfigurationService = cloudSettingsConfigurationService;
		_cloudServiceSetttings = cloudSettingsConfigurationService
			.GetSectionCloudSettings(configuration);
	}
	public async Task<BaseResponse<ResponseToken?>> Handle(RequestCloudUserForgetPasswordLoginInner request, CancellationToken cancellationToken)
	{
		var options = new JsonSerializerOptions
		{
			PropertyNameCaseInsensitive = true,
			ReadCommentHandling = JsonCommentHandling.Skip,
			AllowTrailingCommas = true,
		};
		string currentUrl = _cloudSettingsConfigurationService.ReadServiceUrl();
		// The URL is chosen once, so both calls go to the same host even if the stored URL changes
		// between them.
		string usedUrl = !string.IsNullOrEmpty(currentUrl) ? currentUrl : _cloudServiceSetttings.ServiceUrl;
		var content = await PostValiateEmailCodeAsync(
			$"{usedUrl}{_cloudServiceSetttings.UserForgetPasswordCodeCheck}",
				request.RequestOuter.Email, request.RequestOuter.Code);
		var validateResult = JsonSerializer.Deserialize<BaseResponse>(content, options)!;
		// A failed check returns before the password-change post is sent. The error message is
		// carried over and the token payload is null.
		if (!validateResult.Success)
		{
			return new BaseResponse<ResponseToken?>(false, null, validateResult.ErrorMessage);
		}
		var loginResult = await PostAsync(
			$"{usedUrl}{_cloudServiceSetttings.UserForgetPasswordLogin}",
				request.RequestOuter.Code,
				request.RequestOuter.Email,
				request.RequestOuter.NewPassword);
		return JsonSerializer.Deserialize<BaseResponse<ResponseToken?>>(loginResult, options)!;
	}
	public async Task<string> PostAsync(string postUrl, string code, string email, string newPassword)
	{
		using var client = new HttpClient();
		// The body field names come from the anonymous object's properties (Email, NewPassword,
		// Code) under default System.Text.Json naming.
		var json = JsonSerializer.Serialize(new { Email = email, NewPassword = newPassword, Code = code });
		var data = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
		var response = await client.PostAsync(postUrl, data);
		response.EnsureSuccessStatusCode();
		return await response.Content.ReadAsStringAsync();
	}
	public async Task<string> PostValiateEmailCodeAsync(string postUrl, string email, string code)
	{
		using var client = new HttpClient();
		var json = JsonSerializer.Serialize(new { Email = email, Code = code });
		var data = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
		var response = await client.PostAsync(postUrl, data);
		// Non-2xx statuses throw here, so Handle never sees a failed check that the server signals
		// only by status code.
		response.EnsureSuccessStatusCode();
		return await response.Content.ReadAsStringAsync();
	}
}

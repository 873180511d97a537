/*
 * Logs the locally stored user out of the cloud service and, on success, clears that user's stored
 * cloud tokens. Handle loads the first local user and posts its refresh token, with its access
 * token as a bearer header. When the cloud reports success, it writes the user back through
 * UpdateTokenAsync with the token fields emptied. Without a readable local user it returns an
 * internal server error and makes no request.
 */
using Aura.API.Contract.Internal;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.API.Contract.Responses;
using System.Text.Json;
using Aura.Identity.Domain.Configurations;
using Microsoft.Extensions.Configuration;
using Aura.Identity.Domain.Services.Entities;
using System.Net.Http;
using Aura.Identity.Domain.Services;

namespace Aura.Identity.Domain.Handlers.User;

public class HandlerCloudUserLogout :
	IRequestHandler<RequestCloudUserLogoutInner, BaseResponse>
{
	private readonly IUserServiceM _userService;
	private readonly CloudServiceSetttings _cloudServiceSetttings;
	private readonly IIdentityCloudSettingsConfigurationService _cloudSettingsConfigurationService;
	public HandlerCloudUserLogout(IUserServiceM userService,
		IConfiguration configuration, IIdentityCloudSettingsConfigurationService cloudSettingsConfigurationService)
	{
		_userService = userService;
		_cloudSettingsConfigurationService = cloudSettingsConfigurationService;
		_cloudServiceSetttings = cloudSettingsConfigurationService
			.GetSectionCloudSettings(configuration);
	}
	public async Task<BaseResponse> Handle(RequestCloudUserLogoutInner request,
		CancellationToken cancellationToken)
	{
		var result = await _userService.ReadFirstUserAsync();
		if (result.IsOk())
		{
			string currentUrl = _cloudSettingsConfigurationService.ReadServiceUrl();
			var content
				= await PostAsync(
					$"{(!string.IsNullOrEmpty(currentUrl) ? currentUrl : _cloudServiceSetttings.ServiceUrl)}"
					+ $"{_cloudServiceSetttings.UserLogout}",
				result.Payload!.Token!, result.Payload.RefreshToken!);
			var options = new JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = true,
				ReadCommentHandling = JsonCommentHandling.Skip,
				AllowTrailingCommas = true,
			};
			var cloudResult = JsonSerializer.Deserialize<BaseResponse<ResponseToken?>>(content, options)!;

			if (cloudResult.Success)
			{
				// Token, RefreshToken and CloudUserId are written as null and RoleLevel as 1. The
				// name and email fields are copied from the stored user, so they are written back
				// unchanged.
				UpdateUserTokenData data = new(result.Payload.Id, result.Payload.CompanyId, result.Payload.Email,
					result.Payload.FirstName!, result.Payload.SecondName!, null!, null!, null!, 1);
				await _userService.UpdateTokenAsync(data);
			}
			// The cloud reply is returned whether or not it succeeded, so a cloud-side failure
			// leaves the local tokens untouched.
			return cloudResult;
		}
		return new BaseResponse(false, Errors.InternalServerError);
	}
	public async Task<string> PostAsync(string postUrl, string token, string refreshToken)
	{
		using var client = new HttpClient();
		Console.WriteLine($"HandlerCloudUserLogout request url: {postUrl}");
		// The header is set on this call's own client, which is disposed when the method ends.
		client.DefaultRequestHeaders
			 .Add("Authorization", "Bearer " + token);
		var json = JsonSerializer.Serialize(new { RefreshToken = refreshToken });
		var data = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
		var response = await client.PostAsync(postUrl, data);
		response.EnsureSuccessStatusCode();
		return await response.Content.ReadAsStringAsync();
	}
}

/*
 * Builds one options object starting from the defaults and lets the caller adjust it. The delay
 * middleware is then registered with that single instance for every request.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;

namespace Aura.Util.Middleware;

public static class ArtificialRequestDelayMiddlewareExtensions
{
	public static IApplicationBuilder UseArtificialRequestDelay(this IApplicationBuilder builder,
		Action<ArtificialRequestDelayOptions> configureOptions)
	{
		var options = new ArtificialRequestDelayOptions();
		configureOptions.Invoke(options);
		return builder.UseMiddleware<ArtificialRequestDelayMiddleware>(options);
	}
}

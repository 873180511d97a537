/*
 * Delays each request by a random number of milliseconds before passing it to the rest of the
 * pipeline. The delay runs from MinDelay up to, but not including, MaxDelay.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Aura.Util.Middleware;

public class ArtificialRequestDelayMiddleware
{
	private readonly RequestDelegate _next;

	private readonly Random _random;

	private readonly ArtificialRequestDelayOptions _options;

	public ArtificialRequestDelayMiddleware(RequestDelegate next, ArtificialRequestDelayOptions options)
	{
		_next = next;
		_random = new Random((int)DateTime.UtcNow.Ticks);
		_options = options;
	}

	public async Task InvokeAsync(HttpContext context)
	{
		// MinDelay must not exceed MaxDelay, or Random.Next throws. Equal bounds give exactly that
		// delay.
		await Task.Delay(_random.Next(_options.MinDelay, _options.MaxDelay));
		await _next.Invoke(context);
	}
}

/*
 * Middleware that times every request and logs it with sanitized request and response bodies.
 * Requests to the streaming slice endpoint are passed straight through and logged only when they
 * end, with no bodies. For every other request the response is written into a MemoryStream, both
 * bodies are formatted and logged, and the buffered bytes are then copied to the real response
 * stream. Request and response text go through the same size limit, upload/download skip and
 * sensitive-word redaction. Entries go to three named loggers chosen by path.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace Aura.Monolith.API;

public class ResponseTimeMiddleware
{
    private readonly RequestDelegate _next;
    private readonly ILogger _logger;
    private readonly ILogger _interfaceLogger;
    private readonly ILogger _sliceLogger;
    /// <summary>
    /// 1 MiB, which is 1,048,576 bytes. A body with a known length above this is never read, and
    /// only its type and length are logged.
    /// </summary>
    private const long MaxLoggedPayloadBytes = 1024 * 1024;

    /// <summary>
    /// Compared case-insensitively. A query key in this set has its value masked, while any of
    /// these words anywhere in a body replaces the whole body.
    /// </summary>
    private static readonly ISet<string> SensitiveFields = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "password",
        "token",
        "accessToken",
        "refreshToken",
        "authorization"
    };

    public ResponseTimeMiddleware(RequestDelegate next, ILoggerFactory loggerFactory)
    {
        _next = next;
        _logger = loggerFactory.CreateLogger("Request.Http");
        _interfaceLogger = loggerFactory.CreateLogger("Interface.Http");
        _sliceLogger = loggerFactory.CreateLogger("Slice.Http");
    }

    public async Task InvokeAsync(HttpContext context)
    {
        // Started before the pipeline runs, so the duration covers downstream middleware and the
        // endpoint.
        var watch = Stopwatch.StartNew();

        // This response is not buffered, so streamed bytes reach the client as they are written.
        // The segment-aware match does not also catch /api/slice/generate.
        if (context.Request.Path.StartsWithSegments("/api/slice/generate-stream"))
        {
            try
            {
                await _next(context);
            }
            finally
            {
                // The finally block logs even when the endpoint throws or the client disconnects,
                // and Aborted reports a disconnect.
                _sliceLogger.LogInformation(
                    "HTTP streaming request ended. TraceId: {TraceId}; Method: {Method}; Path: {Path}; StatusCode: {StatusCode}; DurationMs: {DurationMs}; Aborted: {Aborted}",
                    context.TraceIdentifier,
                    context.Request.Method,
                    context.Request.Path,
                    context.Response.StatusCode,
                    watch.ElapsedMilliseconds,
                    context.RequestAborted.IsCancellationRequested);
            }

            return;
        }

        // Capture incoming request details
        var originalBodyStream = context.Response.Body;
        
        // Nothing reaches the client until the copy at the end, so the whole response is held in
        // memory.
        using (var responseBody = new MemoryStream())
        {
            // Log request details
            var requestInfo = await FormatRequest(context.Request);
            
            // Swapped in after the request body has been read, so every downstream write lands in
            // the buffer.
            context.Response.Body = responseBody;
            
            try
            {
                await _next(context);
            }
            catch
            {
                // Restoring the real stream lets outer exception handling write to the client.
                // This middleware logs nothing for a request that throws.
                context.Response.Body = originalBodyStream;
                throw;
            }
            
            // Log response details
            var responseInfo = await FormatResponse(context.Response);

            watch.Stop();

            // Paths under /api/slice/generate send both entries to the slice logger. Other paths
            // send the call record to the interface logger and the outcome to the request logger.
            var isSliceRequest = IsSliceRequest(context.Request.Path);
            var requestLogger = isSliceRequest ? _sliceLogger : _interfaceLogger;
            var errorLogger = isSliceRequest ? _sliceLogger : _logger;

            requestLogger.LogInformation(
                "HTTP interface call. TraceId: {TraceId}; Method: {Method}; Path: {Path}; Query: {Query}; RequestBody: {RequestBody}; StatusCode: {StatusCode}; ResponseBody: {ResponseBody}; DurationMs: {DurationMs}",
                context.TraceIdentifier,
                context.Request.Method,
                context.Request.Path,
                SanitizeQueryString(context.Request.Query),
                requestInfo.Body,
                context.Response.StatusCode,
                responseInfo.Body,
                watch.ElapsedMilliseconds);

            // Exactly one outcome entry is written. A status of 500 or more is an error and
            // 400–499 a warning. Otherwise 1000 ms or more counts as slow, so a 200 taking 1,250
            // ms logs "Slow HTTP request".
            if (context.Response.StatusCode >= 500)
            {
                errorLogger.LogError(
                    "HTTP request failed. TraceId: {TraceId}; Request: {Request}; Response: {Response}; DurationMs: {DurationMs}",
                    context.TraceIdentifier,
                    requestInfo.Text,
                    responseInfo.Text,
                    watch.ElapsedMilliseconds);
            }
            else if (context.Response.StatusCode >= 400)
            {
                errorLogger.LogWarning(
                    "HTTP request returned client error. TraceId: {TraceId}; Request: {Request}; Response: {Response}; DurationMs: {DurationMs}",
                    context.TraceIdentifier,
                    requestInfo.Text,
                    responseInfo.Text,
                    watch.ElapsedMilliseconds);
            }
            else if (watch.ElapsedMilliseconds >= 1000)
            {
                errorLogger.LogInformation(
                    "Slow HTTP request. TraceId: {TraceId}; Request: {Request}; StatusCode: {StatusCode}; DurationMs: {DurationMs}",
                    context.TraceIdentifier,
                    requestInfo.Text,
                    context.Response.StatusCode,
                    watch.ElapsedMilliseconds);
            }
            else
            {
                errorLogger.LogInformation(
                    "HTTP request completed. TraceId: {TraceId}; Request: {Request}; StatusCode: {StatusCode}; DurationMs: {DurationMs}",
                    context.TraceIdentifier,
                    requestInfo.Text,
                    context.Response.StatusCode,
                    watch.ElapsedMilliseconds);
            }

            // FormatResponse rewinds only when it reads the body, and its skip branches leave the
            // position at the end. Seeking here makes the copy always start at byte 0.
            responseBody.Seek(0, SeekOrigin.Begin);
            await responseBody.CopyToAsync(originalBodyStream);
        }
    }

    /// <summary>
    /// The segment-aware prefix matches /api/slice/generate and /api/slice/generate/x, but not
    /// /api/slice/generate-stream.
    /// </summary>
    private static bool IsSliceRequest(PathString path)
    {
        return path.StartsWithSegments("/api/slice/generate");
    }

    /// <summary>
    /// Body is the bare payload text for the call record. Text prefixes it with method, path and
    /// query, or with the status, for the outcome entries.
    /// </summary>
    private readonly record struct PayloadLogInfo(string Body, string Text);

    private async Task<PayloadLogInfo> FormatRequest(HttpRequest request)
    {
        // ContentLength is null without a Content-Length header, and a lifted comparison with null
        // is false, so such bodies are read in full before truncation.
        if (request.ContentLength > MaxLoggedPayloadBytes)
        {
            var skippedReason = $"[REQUEST_BODY_SKIPPED_TOO_LARGE; ContentType={request.ContentType ?? "unknown"}; ContentLength={request.ContentLength}; LimitBytes={MaxLoggedPayloadBytes}]";
            return new PayloadLogInfo(skippedReason, $"{request.Method} {request.Path}{SanitizeQueryString(request.Query)} | Body: {skippedReason}");
        }

        // HasFormContentType covers urlencoded and multipart bodies, and the substring check
        // catches multipart types it misses, so uploaded files are never read into the log.
        if (IsFormUploadRequest(request))
        {
            var skippedReason = $"[FORM_UPLOAD_BODY_SKIPPED; ContentType={request.ContentType ?? "unknown"}; ContentLength={request.ContentLength?.ToString() ?? "unknown"}]";
            return new PayloadLogInfo(skippedReason, $"{request.Method} {request.Path}{SanitizeQueryString(request.Query)} | Body: {skippedReason}");
        }

        // Buffering lets model binding read the body again, and the Seek back to 0 is what lets
        // that second read start from the beginning.
        request.EnableBuffering();
        var buffer = await new StreamReader(request.Body).ReadToEndAsync();
        request.Body.Seek(0, SeekOrigin.Begin);

        var sanitizedBody = SanitizeBody(buffer);
        return new PayloadLogInfo(sanitizedBody, $"{request.Method} {request.Path}{SanitizeQueryString(request.Query)} | Body: {sanitizedBody}");
    }

    private async Task<PayloadLogInfo> FormatResponse(HttpResponse response)
    {
        // Body is the MemoryStream at this point, so Length counts the bytes actually written even
        // when no Content-Length header is set. knownLength prefers the header.
        if (response.ContentLength > MaxLoggedPayloadBytes || response.Body.Length > MaxLoggedPayloadBytes)
        {
            var knownLength = response.ContentLength ?? response.Body.Length;
            var skippedReason = $"[RESPONSE_BODY_SKIPPED_TOO_LARGE; ContentType={response.ContentType ?? "unknown"}; ContentLength={knownLength}; LimitBytes={MaxLoggedPayloadBytes}]";
            return new PayloadLogInfo(skippedReason, $"Status: {response.StatusCode} | Body: {skippedReason}");
        }

        if (IsFileDownloadResponse(response))
        {
            var skippedReason = $"[FILE_DOWNLOAD_BODY_SKIPPED; ContentType={response.ContentType ?? "unknown"}; ContentLength={response.ContentLength?.ToString() ?? "unknown"}]";
            return new PayloadLogInfo(skippedReason, $"Status: {response.StatusCode} | Body: {skippedReason}");
        }

        // After the endpoint's writes the position sits at the end, so the stream is rewound
        // before reading.
        response.Body.Seek(0, SeekOrigin.Begin);
        var buffer = await new StreamReader(response.Body).ReadToEndAsync();
        response.Body.Seek(0, SeekOrigin.Begin);

        var sanitizedBody = SanitizeBody(buffer);
        return new PayloadLogInfo(sanitizedBody, $"Status: {response.StatusCode} | Body: {sanitizedBody}");
    }

    /// <summary>
    /// For example, a 1,500-character body keeps its first 1,000 characters, and "...[TRUNCATED]"
    /// is appended.
    /// </summary>
    private string Truncate(string value, int maxLength)
    {
        if (string.IsNullOrEmpty(value)) return value;
        return value.Length <= maxLength ? value : value.Substring(0, maxLength) + "...[TRUNCATED]";
    }

    /// <summary>
    /// Returns an empty string for no keys, so no bare "?" is logged. A repeated key logs its
    /// values comma-joined, so ?a=1&amp;a=2 becomes ?a=1,2.
    /// </summary>
    private string SanitizeQueryString(IQueryCollection query)
    {
        if (query.Count == 0) return string.Empty;

        var sanitized = query.Select(item =>
        {
            var value = SensitiveFields.Contains(item.Key) ? "***" : item.Value.ToString();
            return $"{item.Key}={value}";
        });

        return "?" + string.Join("&", sanitized);
    }

    /// <summary>
    /// A single sensitive word anywhere, even in a value like "forgot my password", replaces the
    /// whole body with [REDACTED]. Otherwise the body is cut to 1000 characters, and blank bodies
    /// log as empty.
    /// </summary>
    private string SanitizeBody(string body)
    {
        if (string.IsNullOrWhiteSpace(body)) return string.Empty;

        foreach (var field in SensitiveFields)
        {
            if (body.Contains(field, StringComparison.OrdinalIgnoreCase))
            {
                return "[REDACTED]";
            }
        }

        return Truncate(body, 1000);
    }

    private static bool IsFormUploadRequest(HttpRequest request)
    {
        if (request.HasFormContentType) return true;

        var contentType = request.ContentType;
        return !string.IsNullOrWhiteSpace(contentType)
            && contentType.Contains("multipart/form-data", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A Content-Disposition header, or a binary, zip or model/ content type, marks a download
    /// whose body is not logged.
    /// </summary>
    private static bool IsFileDownloadResponse(HttpResponse response)
    {
        if (response.Headers.ContainsKey("Content-Disposition")) return true;

        var contentType = response.ContentType;
        if (string.IsNullOrWhiteSpace(contentType)) return false;

        return contentType.Contains("application/octet-stream", StringComparison.OrdinalIgnoreCase)
            || contentType.Contains("application/zip", StringComparison.OrdinalIgnoreCase)
            || contentType.Contains("application/x-zip-compressed", StringComparison.OrdinalIgnoreCase)
            || contentType.Contains("model/", StringComparison.OrdinalIgnoreCase);
    }
}

/*
 * Defines the common result envelope for internal API calls: a success flag plus an optional error
 * message, error code and trace id. Derived types add a typed payload, a binary payload exposed as
 * Base64 text, or slicing output. Each derived type passes the shared fields through the
 * four-argument base constructor, so they stay read-only after construction.
 */
using System;
using System.IO.Compression;
using System.Text.Json.Serialization;

namespace Aura.API.Contract.Internal.BaseResponse;

public class BaseResponse
{
    public bool Success { get; }
    public string? ErrorMessage { get; }
    public string? ErrorCode { get; }
    public string? TraceId { get; }

    /// <summary>
    /// Leaves Success false and all three strings null.
    /// </summary>
    public BaseResponse()
    {
    }

    [JsonConstructor]
    public BaseResponse(bool success, string? errorMessage = null, string? errorCode = null, string? traceId = null)
    {
        Success = success;
        ErrorMessage = errorMessage;
        ErrorCode = errorCode;
        TraceId = traceId;
    }

    /// <summary>
    /// A call with only a bool binds to this overload rather than to the one with defaults, so
    /// ErrorMessage becomes an empty string instead of null.
    /// </summary>
    public BaseResponse(bool success)
    {
        Success = success;
        ErrorMessage = "";
        ErrorCode = null;
        TraceId = null;
    }
}

/// <summary>
/// The class constraint lets the payload default to null when it is omitted.
/// </summary>
public class BaseResponse<T> : BaseResponse where T : class
{
    public T? Response { get; }

    public BaseResponse(bool success, T? response = null, string? errorMessage = null, string? errorCode = null,
        string? traceId = null)
        : base(success, errorMessage, errorCode, traceId)
    {
        Response = response;
    }
}

public class CompressedResponse : BaseResponse
{
    private byte[]? _data { get; }
    /// <summary>
    /// Encoded again on every read; for example, bytes 1, 2, 3 give "AQID", and null bytes give
    /// null.
    /// </summary>
    public string? Data => _data != null ? Convert.ToBase64String(_data) : null;

    public CompressedResponse(bool success,  byte[]? data, string? errorMessage = null, string? errorCode = null,
        string? traceId = null)
        : base(success, errorMessage, errorCode, traceId)
    {
        _data = data;
    }

    /// <summary>
    /// Deserialization path: the Base64 text bound to Data is decoded back to bytes. An invalid
    /// string throws FormatException before the public constructor runs.
    /// </summary>
    [JsonConstructor]
    private CompressedResponse(bool success, string? data, string? errorMessage, string? errorCode, string? traceId)
        : this(success, data != null ? Convert.FromBase64String(data) : null, errorMessage, errorCode, traceId)
    {
    }
}

public class SlicingResponse : BaseResponse
{
    public string SlicingResultPath { get; }
    public string SlicingType { get; }

    public double? PartMass { get; }

    public double? Time { get; }

    public SlicingResponse(bool success,
        string slicingResultPath,
        string slicingType,
        string? errorMessage = null,
        string? errorCode = null,
        string? traceId = null,
        double? partMass = null,
        double? time = null)
        : base(success, errorMessage, errorCode, traceId)
    {
        SlicingResultPath = slicingResultPath;
        SlicingType = slicingType;
        PartMass = partMass;
        Time = time;
    }
}

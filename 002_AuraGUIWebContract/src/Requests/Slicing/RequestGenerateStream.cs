/*
 * Pairs a RequestGenerate with a TextWriter, a progress callback and an optional task id.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.GUI.Web.Contract.Requests.Slicing;

public sealed record RequestGenerateStream(
    RequestGenerate Input,
    TextWriter Output,
    Action<double, string, int?, int?> ReportProgress,
    string TaskId = null) : IRequest<SlicingResponse>;

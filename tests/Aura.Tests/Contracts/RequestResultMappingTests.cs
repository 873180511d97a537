using System.Text.Json;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Util;

namespace Aura.Tests.Contracts;

/// <summary>
/// DBRequestWorker.GR: how a data-layer RequestResult, under the status names the handlers use,
/// becomes the BaseResponse the controllers return.
/// </summary>
public class RequestResultMappingTests
{
    private record Payload(string Name);

    private static BaseResponse<Payload> Map(RequestResult<Payload> result) =>
        result.GR(() => new Payload(result.Payload!.Name + "!"));

    [Fact]
    public void Ok_with_a_payload_succeeds_and_carries_the_mapped_payload()
    {
        var response = Map(new RequestResult<Payload>(DbRequestStatus.Ok, new Payload("a")));
        Assert.True(response.Success);
        Assert.Equal("a!", response.Response!.Name);
        Assert.Null(response.ErrorCode);
    }

    [Fact]
    public void Ok_without_a_payload_is_reported_as_stopped()
    {
        var response = Map(new RequestResult<Payload>(DbRequestStatus.Success));
        Assert.False(response.Success);
        Assert.Null(response.Response);
        Assert.Equal(ApiErrorCodes.CommonOperationStopped, response.ErrorCode);
    }

    [Fact]
    public void A_not_found_result_fails_with_its_own_message()
    {
        var response = Map(new RequestResult<Payload>(DbRequestStatus.NotFound, null, "Not found"));
        Assert.False(response.Success);
        Assert.Equal("Not found", response.ErrorMessage);
        Assert.Equal(ApiErrorCodes.CommonOperationStopped, response.ErrorCode);
    }

    [Fact]
    public void An_error_result_fails_as_an_internal_error_with_the_standard_message()
    {
        var response = Map(new RequestResult<Payload>(DbRequestStatus.DbError, null, ""));
        Assert.False(response.Success);
        Assert.Equal(Aura.API.Contract.Internal.Errors.InternalServerError, response.ErrorMessage);
        Assert.Equal(ApiErrorCodes.CommonInternalError, response.ErrorCode);
    }

    [Fact]
    public void A_cancelled_result_keeps_success_but_carries_the_cancelled_code()
    {
        var response = new RequestResult(DbRequestStatus.Canceled).GetBaseResponse();
        Assert.True(response.Success);
        Assert.Equal(ApiErrorCodes.CommonCancelled, response.ErrorCode);
    }

    [Fact]
    public void A_cloud_reply_is_read_back_through_the_response_constructors()
    {
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        var typed = JsonSerializer.Deserialize<BaseResponse<Payload>>(
            """{"success":true,"response":{"name":"p"},"errorMessage":null,"errorCode":null}""", options)!;
        var plain = JsonSerializer.Deserialize<BaseResponse>(
            """{"success":false,"errorMessage":"refused","errorCode":"USER_LOGIN_FAILED","traceId":"t"}""", options)!;

        Assert.True(typed.Success);
        Assert.Equal("p", typed.Response!.Name);
        Assert.False(plain.Success);
        Assert.Equal(("refused", "USER_LOGIN_FAILED", "t"), (plain.ErrorMessage, plain.ErrorCode, plain.TraceId));
    }
}

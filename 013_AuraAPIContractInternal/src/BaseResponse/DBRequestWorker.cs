/*
 * Turns the outcome of a database request (RequestResult with its DbRequestStatus) into a
 * BaseResponse carrying a success flag, a standard text from Errors and a code from ApiErrorCodes.
 * A typed payload is then attached. GetBaseResponse maps the status alone, and its generic
 * overload also checks the payload. Fill and FillNew copy a response's fields into a
 * BaseResponse<T>. GR chains both steps and lets the request's own AdditionalMessage replace the
 * standard text.
 */
using System;
using System.Linq;
using Aura.Util;

namespace Aura.API.Contract.Internal.BaseResponse
{
   public static class DBRequestWorker
   {
      public static API.Contract.Internal.BaseResponse.BaseResponse GetBaseResponse(this RequestResult source)
      {
         switch (source.Status)
         {
            // A cancelled request still yields Success = true, paired with COMMON_499_CANCELLED.
            case DbRequestStatus.CANCELLED:
               return new API.Contract.Internal.BaseResponse.BaseResponse(
                  true,
                  Errors.Cancelled,
                  ApiErrorCodes.CommonCancelled
               );
            case DbRequestStatus.BREAK:
               return new API.Contract.Internal.BaseResponse.BaseResponse(
                  false,
                  Errors.OperationTerminated,
                  ApiErrorCodes.CommonOperationStopped
               );
            case DbRequestStatus.FAIL:
               return new API.Contract.Internal.BaseResponse.BaseResponse(
                  false,
                  Errors.InternalServerError,
                  ApiErrorCodes.CommonInternalError
               );
            case DbRequestStatus.OK:
               return new API.Contract.Internal.BaseResponse.BaseResponse(true);
            default:
               // Any status beyond the four handled ones, such as an undefined cast enum value,
               // throws.
               throw new ArgumentOutOfRangeException();
         }
      }

      /// <summary>
      /// Same mapping as the non-generic overload, except that OK alone is not enough: the payload
      /// must also be present for success.
      /// </summary>
      public static API.Contract.Internal.BaseResponse.BaseResponse GetBaseResponse<T>(this RequestResult<T> source)
         where T : class
      {
         switch (source.Status)
         {
            case DbRequestStatus.CANCELLED:
               return new API.Contract.Internal.BaseResponse.BaseResponse(
                  true,
                  Errors.Cancelled,
                  ApiErrorCodes.CommonCancelled
               );
            case DbRequestStatus.OK:
               // OK with a null payload is reported like BREAK: Success = false with
               // COMMON_OPERATION_STOPPED.
               if (source.Payload == null)
                  return new API.Contract.Internal.BaseResponse.BaseResponse(
                     false,
                     Errors.OperationTerminated,
                     ApiErrorCodes.CommonOperationStopped
                  );

               if (source.Payload != null)
                  return new API.Contract.Internal.BaseResponse.BaseResponse(true, "");
               break;
            case DbRequestStatus.BREAK:
               return new API.Contract.Internal.BaseResponse.BaseResponse(
                  false,
                  Errors.OperationTerminated,
                  ApiErrorCodes.CommonOperationStopped
               );
            case DbRequestStatus.FAIL:
               return new API.Contract.Internal.BaseResponse.BaseResponse(
                  false,
                  Errors.InternalServerError,
                  ApiErrorCodes.CommonInternalError
               );
         }

         throw new ArgumentOutOfRangeException();
      }

      /// <summary>
      /// Copies success, message, code and TraceId unchanged without rechecking, so a failed
      /// response can carry a payload.
      /// </summary>
      public static API.Contract.Internal.BaseResponse.BaseResponse<T> Fill<T>(
         this API.Contract.Internal.BaseResponse.BaseResponse response,
         T payload
      )
         where T : class
      {
         return new API.Contract.Internal.BaseResponse.BaseResponse<T>(response.Success, payload, response.ErrorMessage, response.ErrorCode, response.TraceId);
      }

      public static API.Contract.Internal.BaseResponse.BaseResponse<T1> FillNew<T, T1>(
         this API.Contract.Internal.BaseResponse.BaseResponse response,
         RequestResult<T> result,
         Func<T1> getPayload
      )
         where T1 : class
      {
         // getPayload runs only here, when IsOk() holds and Payload is non-null; the success flag
         // still comes from response, not from result.
         if (result.IsOk() && result.Payload != null)
            return new API.Contract.Internal.BaseResponse.BaseResponse<T1>(response.Success, getPayload(), response.ErrorMessage, response.ErrorCode, response.TraceId);

         // Otherwise the payload is null and getPayload is never invoked.
         return new API.Contract.Internal.BaseResponse.BaseResponse<T1>(response.Success, default(T1)!, response.ErrorMessage, response.ErrorCode, response.TraceId);
      }

      /// <summary>
      /// Maps the status like GetBaseResponse&lt;T&gt;, with texts chosen by getErrorMessage, then
      /// lets FillNew decide whether getPayload supplies the T1 payload.
      /// </summary>
      public static API.Contract.Internal.BaseResponse.BaseResponse<T1> GR<T, T1>(
         this RequestResult<T> source,
         Func<T1> getPayload
      )
         where T1 : class
      {
         // Trace: status OK, Payload non-null and AdditionalMessage "saved" give
         // BaseResponse(true, "saved"); with AdditionalMessage null or empty the message is "".
         var response = source.Status switch
         {
            DbRequestStatus.CANCELLED => new API.Contract.Internal.BaseResponse.BaseResponse(
               true,
               getErrorMessage(Errors.Cancelled),
               ApiErrorCodes.CommonCancelled
            ),
            DbRequestStatus.OK => source.Payload == null
               ? new API.Contract.Internal.BaseResponse.BaseResponse(
                  false,
                  getErrorMessage(Errors.OperationTerminated),
                  ApiErrorCodes.CommonOperationStopped
               )
               : source.Payload != null
                  ? new API.Contract.Internal.BaseResponse.BaseResponse(true, getErrorMessage(""))
                  : throw new ArgumentOutOfRangeException(),
            DbRequestStatus.BREAK => new API.Contract.Internal.BaseResponse.BaseResponse(
               false,
               getErrorMessage(Errors.OperationTerminated),
               ApiErrorCodes.CommonOperationStopped
            ),
            DbRequestStatus.FAIL => new API.Contract.Internal.BaseResponse.BaseResponse(
               false,
               getErrorMessage(Errors.InternalServerError),
               ApiErrorCodes.CommonInternalError
            ),
            _ => throw new ArgumentOutOfRangeException()
         };

         return response.FillNew(source, getPayload);

         string getErrorMessage(string message)
         {
            // Any() on a string checks for at least one character, so an empty or null
            // AdditionalMessage falls back to the standard text.
            return source.AdditionalMessage != null && source.AdditionalMessage.Any()
               ? source.AdditionalMessage
               : message;
         }
      }
   }
}

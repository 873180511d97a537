/*
 * Extension helpers for ASP.NET Core: one writes a small JSON error body with a chosen status
 * code, the other pulls the bearer token out of the Authorization header.
 */
using Aura.Util.Auth;
using Microsoft.AspNetCore.Http;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Claims;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;

namespace Aura.Util
{
    public static partial class ApiExtensions
    {
        public static void ShipValidationErrors(
        this HttpResponse response, int statusCode, string error)
        {
            // Once headers are sent the status and body can no longer be replaced, so the call
            // returns without writing anything.
            if (response.HasStarted)
            {
                return;
            }

            response.Clear();
            response.StatusCode = statusCode;
            response.ContentType = "application/vnd.api+json";

            var data = new { error = error };

            response.WriteAsync(
                JsonConvert.SerializeObject(data)).Wait();
        }

        /// <summary>
        /// Получить из json токена.
        /// </summary>
        /// <param name="current">Объект, в котором ищем токен</param>
        public static string Token(this HttpRequest current)
        {
            Microsoft.Extensions.Primitives.StringValues authValues = current.Headers["Authorization"];
            // Takes the first Authorization value containing "Bearer" and returns the text after
            // its last space, e.g. "Bearer abc" gives "abc"; with no such value the result is
            // null.
            string bearer = authValues.FirstOrDefault(av => av.Contains("Bearer"));

            return bearer?.Split(' ').LastOrDefault(); ;
        }
    }
}

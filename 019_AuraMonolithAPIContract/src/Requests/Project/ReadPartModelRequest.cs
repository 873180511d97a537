using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Project
{
    /// <summary>
    /// Request to read part models from a file at the given path.
    /// </summary>
    public class ReadPartModelRequest : IRequest<BaseResponse<ReadPartModelResponse>>
    {
        /// <summary>
        /// The property is lower-case path while the constructor parameter is Path; binding goes by
        /// these names as they stand.
        /// </summary>
        public string path { get; }

        public ReadPartModelRequest(string Path)
        {
            path = Path;
        }
    }
}

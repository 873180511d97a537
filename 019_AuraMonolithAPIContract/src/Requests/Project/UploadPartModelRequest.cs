/*
 * MediatR request carrying project, part, company and user ids plus a model string, answered with
 * BaseResponse<UploadPartModelResponse>. The ProjectId and PartId constructor parameters are
 * marked for route binding.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class UploadPartModelRequest: IRequest<BaseResponse<UploadPartModelResponse>>
    {
        /// <summary>
        /// The properties are lowercase while the constructor parameters are capitalized; each
        /// parameter is copied into its matching property, so the order of the assignments does not
        /// matter.
        /// </summary>
        public Guid projectId { get; }
        public Guid partId { get; }
        public string model { get; }
        public Guid userId { get; }
        public Guid companyId { get; }

        public UploadPartModelRequest(
            [FromRoute] Guid ProjectId,
            [FromRoute] Guid PartId,
            Guid CompanyId,
            Guid UserId,
            string Model)
        {
            userId = UserId;
            partId = PartId;
            projectId = ProjectId;
            companyId = CompanyId;
            model = Model;
        }
    }
}

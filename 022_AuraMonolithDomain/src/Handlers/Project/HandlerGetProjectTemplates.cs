using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Engine;
using Aura.Models.Entities.Project;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Project
{
    /// <summary>
    ///  Hadler de requisição de projecto
    /// </summary>
    public class HandlerGetProjectTemplates :
            IRequestHandler<RequestGetProjectTemplates, BaseResponse<IEnumerable<ProjectTemplateDTO>>>
    {
        /// <summary>
        ///  Mapeador de templates
        /// </summary>
        protected virtual ProjectTemplateMapper _projectTemplateMapper { get; }

        /// <summary>
        ///  Serviço de templates
        /// </summary>
        protected virtual IProjectTemplateService _projectTemplateService { get; }

        /// <summary>
        ///  Construtor de Handle de Projecto
        /// </summary>
        protected HandlerGetProjectTemplates() { }


        /// <summary>
        ///  Construtor de Handle de Projecto
        /// </summary>
        /// <param name="projectTemplateMapper">Mapeador dos formatos de Representação para os do Projecto.</param>
        /// <param name="projectTemplateService">Repositório dos Projectos do App.</param>
        public HandlerGetProjectTemplates(ProjectTemplateMapper projectTemplateMapper, IProjectTemplateService projectTemplateService)
        {
            this._projectTemplateMapper = projectTemplateMapper;
            this._projectTemplateService = projectTemplateService;
        }


        /// <summary>
        ///  Handler do pedido
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">Cancelation Token</param>
        /// <returns>Response de pedido</returns>
        public async Task<BaseResponse<IEnumerable<ProjectTemplateDTO>>> Handle(RequestGetProjectTemplates request,
                                                                                 CancellationToken cancellationToken)
        {
            // Any exception from the service or the mapper becomes a failed response carrying only
            // the exception message, so callers never see a thrown error from this handler.
            try
            {
                // ler todas templates
                IEnumerable<ProjectTemplate> templates = _projectTemplateService.GetProjectTemplates();

                // mapear objecto para o formato de resposta e saida
                IEnumerable<ProjectTemplateDTO> dto = templates.Select(_projectTemplateMapper.Map);

                // retornar
                return new BaseResponse<IEnumerable<ProjectTemplateDTO>>(true, dto, null);
            }
            catch (Exception ex)
            {
                // On failure the payload is null rather than an empty list; consumers must check
                // the success flag before reading the data.
                return new BaseResponse<IEnumerable<ProjectTemplateDTO>>(false, null, ex.Message);
            }
        }



        /// <summary>
        ///  Parametros privados da Classe
        /// </summary>
        public static class PrivateNames
        {
            /// <summary>
            ///  Serviço de templates
            /// </summary>
            public static string _projectTemplateService { get { return "_projectTemplateService"; } }

            /// <summary>
            ///  Mapeador de templates
            /// </summary>
            public static string _projectTemplateMapper { get { return "_projectTemplateMapper"; } }
        }
    }
}

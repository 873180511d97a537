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
    public class HandlerProjectTemplateEntitys :
            IRequestHandler<RequestProjectTemplateEntitys, BaseResponse<IEnumerable<ProjectTemplateDTO>>>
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
        protected HandlerProjectTemplateEntitys() { }


        /// <summary>
        ///  Construtor de Handle de Projecto
        /// </summary>
        /// <param name="projectTemplateMapper">Mapeador dos formatos de Representação para os do Projecto.</param>
        /// <param name="projectTemplateService">Repositório dos Projectos do App.</param>
        public HandlerProjectTemplateEntitys(ProjectTemplateMapper projectTemplateMapper, IProjectTemplateService projectTemplateService)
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
        public async Task<BaseResponse<IEnumerable<ProjectTemplateDTO>>> Handle(RequestProjectTemplateEntitys request, CancellationToken cancellationToken)
        {
            // Errors from the service, including ones surfaced through Result, become a failed
            // response with the exception message.
            try
            {
                // ler todas templates
                var templates = _projectTemplateService.GetProjectTemplateEntitys(request.CompanyId,request.UserId);

                // mapear objecto para o formato de resposta e saida
                var dto = templates.Result.Select(_projectTemplateMapper.Map);

                // retornr
                return new BaseResponse<IEnumerable<ProjectTemplateDTO>>(true, dto, null);
            }
            catch (Exception ex)
            {
                // Mapping is lazy, so mapper errors raised during later enumeration are not caught
                // here.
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

using System;
using System.Collections.Generic;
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
    public class HandlerGetOperateModeLists :
            IRequestHandler<RequestGetOperateModeLists, BaseResponse<IEnumerable<OperateMode>>>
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
        protected HandlerGetOperateModeLists() { }


        /// <summary>
        ///  Construtor de Handle de Projecto
        /// </summary>
        /// <param name="projectTemplateMapper">Mapeador dos formatos de Representação para os do Projecto.</param>
        /// <param name="projectTemplateService">Repositório dos Projectos do App.</param>
        public HandlerGetOperateModeLists(ProjectTemplateMapper projectTemplateMapper, IProjectTemplateService projectTemplateService)
        {
            // The mapper is stored, but this handler uses only the service.
            this._projectTemplateMapper = projectTemplateMapper;
            this._projectTemplateService = projectTemplateService;
        }


        /// <summary>
        ///  Handler do pedido
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">Cancelation Token</param>
        /// <returns>Response de pedido</returns>
        public async Task<BaseResponse<IEnumerable<OperateMode>>> Handle(RequestGetOperateModeLists request, CancellationToken cancellationToken)
        {
            // Exceptions from the service become a failed response with the exception message and
            // a null list.
            try
            {
                // ler todos os modos de operação
                IEnumerable<OperateMode> modes = _projectTemplateService.GetOperateModeLists();
                
                // retornr
                return new BaseResponse<IEnumerable<OperateMode>>(true, modes, null);
            }
            catch (Exception ex)
            {
                return new BaseResponse<IEnumerable<OperateMode>>(false, null, ex.Message);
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

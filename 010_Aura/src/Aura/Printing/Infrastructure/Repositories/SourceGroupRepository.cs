using Microsoft.EntityFrameworkCore;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Infrastructure.Data;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;

namespace Aura.Printing.Infrastructure.Repositories;

/// <summary>
/// Repositório responsável por lidar com operações CRUD na entidade <see cref="SourceGroup"/>
/// </summary>
public class SourceGroupRepository : ISourceGroupRepository
{
    #region Private Readonly Fields

    /// <summary>
    /// Objeto para a realização de operações no banco em tabelas do PrintingDbContext.
    /// </summary>
    private readonly PrintingDbContext _monolithDbContext;

    #endregion Private Readonly Fields

    #region Constructor

    /// <summary>
    /// Construtor da classe <see cref="SourceGroupRepository"/>
    /// </summary>
    /// <param name="monolithDbContext">Objeto com operações no banco de dados</param>
    public SourceGroupRepository(PrintingDbContext monolithDbContext)
    {
        _monolithDbContext = monolithDbContext;
    }

    #endregion Constructor

    #region Public Methods

    /// <summary>
    /// Cria um item
    /// </summary>
    /// <param name="companyId">Id que identifica a empresa do objeto <see cref="SourceGroup"/></param>
    /// <param name="userId">Id que identifica o usuário criador do objeto <see cref="SourceGroup"/></param>
    /// <param name="name">Nome do objeto <see cref="SourceGroup"/></param>
    /// <param name="description">Descrição do objeto <see cref="SourceGroup"/></param>
    /// <param name="isVoid">Indica se o objeto <see cref="SourceGroup"/> está desativado</param>
    /// <param name="cancellationToken">Token para cancelar a tarefa</param>
    /// <returns>Objeto <see cref="RequestResult"/> contendo o objeto <see cref="SourceGroup"/> criado caso a operação
    /// for concluída com sucesso ou objeto nulo caso contrário</returns>
    public async Task<RequestResult<SourceGroup>> CreateAsync(Guid companyId, Guid? userId, string name,
        string description, bool isVoid, CancellationToken cancellationToken)
    {
        // Checked once up front; after this point the token is only passed to EF, where
        // cancellation throws instead of returning OperationCanceled.
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<SourceGroup>(DbRequestStatus.OperationCanceled, null, null);
        }

        Guid id = Guid.NewGuid();
        DateTime created = DateTime.UtcNow;

        // The two trailing constructor arguments before isVoid start as null and 0 for every new
        // group; Description is set after construction since the constructor does not take it.
        var toCreate = new SourceGroup(id, companyId, userId, created, name, null, 0, isVoid)
        {
            Description = description
        };

        await _monolithDbContext.SourceGroups.AddAsync(toCreate, cancellationToken);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        
        // Reads the row back instead of returning toCreate, so the caller gets the stored state;
        // it is shallow, so Sources is not loaded. A cancel between save and read returns
        // OperationCanceled though the row was already written.
        return await ReadByIdAsync(id, cancellationToken, false);
    }

    /// <summary>
    /// Cria uma lista de objetos
    /// </summary>
    /// <param name="datas">Objetos <see cref="CreateSourceGroupData"/> a serem criados</param>
    public async Task<RequestResult<IEnumerable<SourceGroup>>> CreateManyAsync(IEnumerable<CreateSourceGroupData> datas)
    {
        // No cancellation token here, so a bulk create cannot be stopped once started.
        var toCreate = new List<SourceGroup>();
        // One timestamp for the whole batch, so every group created in this call shares the same
        // Created value.
        DateTime created = DateTime.UtcNow;
        foreach (CreateSourceGroupData data in datas)
        {
            var model = new SourceGroup(Guid.NewGuid(), data.CompanyId, data.UserId, created, data.Name, null, 0,
                data.IsVoid)
            {
                Description = data.Description
            };

            toCreate.Add(model);
        }

        // All groups go in one SaveChanges, so either the whole batch is stored or, on failure,
        // none is and the exception propagates; an empty input saves nothing and returns an empty
        // Ok list.
        await _monolithDbContext.SourceGroups.AddRangeAsync(toCreate);
        await _monolithDbContext.SaveChangesAsync();

        // Returns the in-memory objects rather than re-reading them; their ids are the ones
        // generated above.
        return new RequestResult<IEnumerable<SourceGroup>>(DbRequestStatus.Ok, toCreate, null);
    }

    /// <summary>
    /// Lê um item a partir do seu código
    /// </summary>
    /// <param name="id">Código do objeto <see cref="SourceGroup"/> a ser buscado</param>
    /// <param name="cancellationToken">Token para cancelar a tarefa</param>
    /// <param name="isDeep">Indica se é necessário realizar busca baseada em <see cref="Include()" /> e <see cref="ThenInclude()" /> nas entidades de <see cref="SourceGroup"/></param>
    /// <returns>Um valor nulo caso nenhum objeto <see cref="SourceGroup"/> seja encontrado ou um objeto do tipo
    /// <see cref="SourceGroup"/></returns>
    public async Task<RequestResult<SourceGroup>> ReadByIdAsync(Guid id, CancellationToken cancellationToken, bool isDeep)
    {
        if(cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<SourceGroup>(DbRequestStatus.OperationCanceled, null, null);
        }

        SourceGroup sourceGroup;
        if(isDeep)
        {
            // SingleOrDefaultAsync throws if more than one row matches; with Id as the key at most
            // one can, and none gives a null payload with status Ok.
            sourceGroup = await _monolithDbContext.SourceGroups
                .Include(a => a.Sources)
                .ThenInclude(a => a.MaterialConsumptions)
                .SingleOrDefaultAsync(a => a.Id.Equals(id), cancellationToken);
        }
        else
        {
            sourceGroup = await _monolithDbContext.SourceGroups
                .SingleOrDefaultAsync(a => a.Id.Equals(id), cancellationToken);
        }

        return new RequestResult<SourceGroup>(DbRequestStatus.Ok, sourceGroup, null);
    }

    /// <summary>
    /// Lê um item a partir do seu nome e do código da empresa
    /// </summary>
    /// <param name="name">Nome do objeto <see cref="SourceGroup"/></param>
    /// <param name="idCompany">Código da empresa</param>
    /// <param name="cancellationToken">Token para cancelar a tarefa</param>
    /// <param name="isDeep">Indica se é necessário realizar busca baseada em <see cref="Include()" /> e <see cref="ThenInclude()" /> nas entidades de <see cref="SourceGroup"/></param>
    /// <returns>Um valor nulo caso nenhum objeto <see cref="SourceGroup"/> seja encontrado ou um objeto do tipo
    /// <see cref="SourceGroup"/></returns>
    public async Task<RequestResult<SourceGroup>> ReadSourceGroupByNameAsync(string name, Guid idCompany, CancellationToken cancellationToken, bool isDeep)
    {
        if(cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<SourceGroup>(DbRequestStatus.OperationCanceled, null, null);
        }

        SourceGroup sourceGroup;
        if(isDeep)
        {
            // Name comparison is done by the database, so its collation decides case sensitivity.
            // If two groups in one company share a name, SingleOrDefaultAsync throws instead of
            // picking one.
            sourceGroup = await _monolithDbContext.SourceGroups
                .Include(a => a.Sources)
                .ThenInclude(a => a.MaterialConsumptions)
                .SingleOrDefaultAsync(a => a.Name == name && a.CompanyId.Equals(idCompany), cancellationToken);
        }
        else
        {
            sourceGroup = await _monolithDbContext.SourceGroups
                .SingleOrDefaultAsync(a => a.Name == name && a.CompanyId.Equals(idCompany), cancellationToken);
        }

        return new RequestResult<SourceGroup>(DbRequestStatus.Ok, sourceGroup, null);
    }

    /// <summary>
    /// Lê todos os objetos <see cref="SourceGroup"/> a partir do código da empresa à qual pertence
    /// </summary>
    /// <param name="idCompany">Código da empresa</param>
    /// <param name="cancellationToken">Token para cancelar a tarefa</param>
    /// <param name="isDeep">Indica se é necessário realizar busca baseada em <see cref="Include()" /> e <see cref="ThenInclude()" /></param>
    /// <returns>Os objetos cujos dados sejam compatíveis com os parâmetros de busca
    /// passados como argumento para o método</returns>
    public async Task<RequestResult<IEnumerable<SourceGroup>>> ReadPrintJobSourceGroupAllAsync(Guid idCompany, CancellationToken cancellationToken, bool isDeep)
    {
        if(cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<SourceGroup>>(DbRequestStatus.OperationCanceled, null, null);
        }


        IEnumerable<SourceGroup> printJobSourceGroups;
        if(isDeep)
        {
            // The query is never executed here: no ToList, so the result is a deferred IQueryable
            // that runs on enumeration and needs the context still alive then; each enumeration
            // hits the database again.
            printJobSourceGroups = _monolithDbContext.SourceGroups
                .Include(a => a.Sources)
                .ThenInclude(a => a.MaterialConsumptions)
                .Where(a => a.CompanyId.Equals(idCompany));
        }
        else
        {
            printJobSourceGroups = _monolithDbContext.SourceGroups.Where(a => a.CompanyId.Equals(idCompany));
        }

        return new RequestResult<IEnumerable<SourceGroup>>(DbRequestStatus.Ok, printJobSourceGroups, null);
    }

    /// <summary>
    /// Lê todos os objetos a partir dos seus códigos
    /// </summary>
    /// <param name="ids">Códigos dos objetos que serão buscados</param>
    /// <param name="cancellationToken">Token para cancelar a tarefa</param>
    /// <param name="isDeep">Indica se é necessário realizar busca baseada em <see cref="EntityFrameworkQueryableExtensions.Include()" /> e <see cref="EntityFrameworkQueryableExtensions.ThenInclude()" />
    /// nas entidades de <see cref="SourceGroup" /></param>
    /// <returns>Os objetos do tipo <see cref="SourceGroup" /> encontrados</returns>
    public async Task<RequestResult<IEnumerable<SourceGroup>>> ReadByIdsAsync(IEnumerable<Guid> ids,
        CancellationToken cancellationToken, bool isDeep)
    {
        if(cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<SourceGroup>>(DbRequestStatus.OperationCanceled, null, null);
        }

        List<SourceGroup> sourceGroups;
        if(isDeep)
        {
            sourceGroups = await _monolithDbContext.SourceGroups
                .Include(a => a.Sources)
                .ThenInclude(a => a.MaterialConsumptions)
                .Where(a => ids.Contains(a.Id))
                .ToListAsync(cancellationToken);
        }
        else
        {
            sourceGroups = await _monolithDbContext.SourceGroups.Where(a => ids.Contains(a.Id))
                .ToListAsync(cancellationToken);
        }

        return new RequestResult<IEnumerable<SourceGroup>>(DbRequestStatus.Ok, sourceGroups, null);
    }

    /// <summary>
    /// Atualiza um item
    /// </summary>
    /// <param name="sourceGroup">Objeto <see cref="SourceGroup"/> a ser atualizado</param>
    /// <param name="cancellationToken">Token para cancelar a tarefa</param>
    /// <returns>Objeto <see cref="RequestResult"/> contendo o objeto <see cref="SourceGroup"/> atualizado caso a operação
    /// for concluída com sucesso ou objeto nulo caso contrário</returns>
    public async Task<RequestResult<SourceGroup>> UpdateAsync(SourceGroup sourceGroup, CancellationToken cancellationToken)
    {
        if(cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<SourceGroup>(DbRequestStatus.OperationCanceled, null, null);
        }

        // UTC timestamp set before attaching, so it is part of the saved changes.
        sourceGroup.LastUpdated = DateTime.UtcNow;
        // Update attaches the whole graph as Modified, so every column is written, and loaded
        // Sources or MaterialConsumptions are marked for update too; an untracked entity with an
        // unknown key makes SaveChanges fail rather than insert.
        var updatedEntity = _monolithDbContext.Update(sourceGroup);
        
        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        return new RequestResult<SourceGroup>(DbRequestStatus.Ok, updatedEntity.Entity, null);
    }

    /// <summary>
    /// Exclui um item
    /// </summary>
    /// <param name="id">Código do objeto <see cref="SourceGroup"/> a ser excluído</param>
    /// <param name="cancellationToken">Token para cancelar a tarefa</param>
    /// <returns>Objeto <see cref="RequestResult"/> contendo o objeto <see cref="SourceGroup"/> excluído caso a operação
    /// for concluída com sucesso ou objeto nulo caso contrário</returns>
    public async Task<RequestResult<SourceGroup>> DeleteAsync(Guid id, CancellationToken cancellationToken)
    {
        if(cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<SourceGroup>(DbRequestStatus.OperationCanceled, null, null);
        }

        var readResult = await ReadByIdAsync(id, cancellationToken, false);
        // A null Payload with an Ok status is how ReadByIdAsync reports a missing id, so both
        // checks map to NotFound instead of removing nothing.
        if(!readResult.IsOk() || readResult.Payload is null)
        {
            return new RequestResult<SourceGroup>(DbRequestStatus.NotFound, null, null);
        }
            
        
        // Remove on the tracked entity found above; related rows follow whatever delete behaviour
        // the model configures.
        var deletedEntity = _monolithDbContext.SourceGroups.Remove(readResult.Payload);
        
        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        return new RequestResult<SourceGroup>(DbRequestStatus.Ok, deletedEntity.Entity, null);
    }

    #endregion Public Methods
}

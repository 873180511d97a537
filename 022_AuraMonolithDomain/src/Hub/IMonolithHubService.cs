/*
 * Declares asynchronous hub operations: aborting a user by id, plus four callbacks for a
 * GlobalNotification that is created, updated, deleted or becomes relevant. The alias binds
 * GlobalNotification to the domain entity.
 */
using System;
using System.Threading.Tasks;
using Aura.Monolith.Domain.Entities;
using GlobalNotification = Aura.Monolith.Domain.Entities.GlobalNotification;

namespace Aura.Monolith.Domain.Hub
{
    public interface IMonolithHubService
    {
        Task AbortUser(Guid userId);
        Task OnCreateGlobalNotification(GlobalNotification gn);
        Task OnUpdateGlobalNotification(GlobalNotification gn);
        Task OnDeleteGlobalNotification(GlobalNotification gn);
        Task OnBecameRelevantGlobalNotification(GlobalNotification gn);
    }
}

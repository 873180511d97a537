using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Routing;

namespace Aura.Monolith.API.Controllers.Settings;

/// <summary>
/// Gives each settings action that names no route of its own the kebab-case of its name under its
/// controller's route (CommitProfileInset0Count: api/settings/Profile/commit-profile-inset0-count),
/// as the routed actions are written, so that they no longer all fall on the controller's route;
/// those with no verb take POST, as the routed ones do.
/// </summary>
public partial class SettingsRouteConvention : IActionModelConvention
{
    public void Apply(ActionModel action)
    {
        if (action.Controller.ControllerType.Namespace != typeof(SettingsRouteConvention).Namespace) return;
        foreach (var selector in action.Selectors.Where(s => s.AttributeRouteModel == null))
        {
            selector.AttributeRouteModel = new AttributeRouteModel(new RouteAttribute(KebabCase().Replace(action.ActionName, "-").ToLowerInvariant()));
            if (selector.ActionConstraints.OfType<HttpMethodActionConstraint>().Any()) continue;
            selector.ActionConstraints.Add(new HttpMethodActionConstraint(["POST"]));
            selector.EndpointMetadata.Add(new HttpMethodMetadata(["POST"]));
        }
    }

    [GeneratedRegex("(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])")]
    private static partial Regex KebabCase();
}

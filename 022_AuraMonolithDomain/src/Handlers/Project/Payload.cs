namespace Aura.Monolith.Domain.Handlers.Project;

/// <summary>
/// A value sent to the cloud service wrapped in an object (HandlerDeleteSyncProject sends the
/// project id so).
/// </summary>
public record Payload<T>(T Data);

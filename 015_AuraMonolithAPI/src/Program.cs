using Aura.Monolith.API;
using Aura.Util.Auth;
using Aura.GUI.Web.Domain.Hub;
using Aura.GUI.Web.Infrastructure.Hub;
using Eyeshot.Utils;
using Microsoft.Extensions.DependencyInjection.Extensions;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddAuthenticationDummy();
builder.Services.AddAuthorization();
builder.Services.AddSignalR();
builder.Services.AddControllers();
builder.Services.AddSwaggerGen(options =>
{
    options.SchemaFilter<EnumSchemaFilter>();
    options.OperationFilter<FormFileOperationFilter>();
    // Several parts name their request classes alike (ServiceUrlRequest in 014 and 015).
    options.CustomSchemaIds(type => type.FullName);
});

// GUI parts: open models (Eyeshot.Utils) and the GUI hub that carries its progress.
builder.Services.AddSignalR();
builder.Services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(Eyeshot.Utils.DependencyRegistration).Assembly));
builder.Services.TryAddSingleton<GUIHubConnectionStorage>();
builder.Services.TryAddSingleton<IGUIHubService, GUIHubService>();
builder.Services.AddEyeshotUtilControllers();
builder.Services.AddEyeshotServices();

var app = builder.Build();

app.UseMiddleware<ResponseTimeMiddleware>();
app.UseSwagger();
app.UseSwaggerUI();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();

app.Run();

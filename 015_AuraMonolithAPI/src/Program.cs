using Aura.GUI.Web.Domain.Hub;
using Aura.GUI.Web.Infrastructure.Hub;
using Eyeshot.Utils;
using Microsoft.Extensions.DependencyInjection.Extensions;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllers();

// GUI parts: open models (Eyeshot.Utils) and the GUI hub that carries its progress.
builder.Services.AddSignalR();
builder.Services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(Eyeshot.Utils.DependencyRegistration).Assembly));
builder.Services.TryAddSingleton<GUIHubConnectionStorage>();
builder.Services.TryAddSingleton<IGUIHubService, GUIHubService>();
builder.Services.AddEyeshotUtilControllers();
builder.Services.AddEyeshotServices();

var app = builder.Build();

app.MapControllers();

app.Run();

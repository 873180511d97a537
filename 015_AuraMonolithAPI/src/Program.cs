using Aura.Monolith.API;
using Aura.Util.Auth;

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

var app = builder.Build();

app.UseMiddleware<ResponseTimeMiddleware>();
app.UseSwagger();
app.UseSwaggerUI();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();

app.Run();

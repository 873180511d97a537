using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations.ProjectMigrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Aura.DB.DbContext.ProjectDbContext))]
    [Migration("20220329112831_Init")]
    public partial class Init : Migration
    {
    }
}

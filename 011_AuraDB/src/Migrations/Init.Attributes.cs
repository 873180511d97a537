/*
 * Tags the partial Init migration with its EF Core migration id and binds it to AuraDbContext.
 */
using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations
{
    [DbContext(typeof(AuraDbContext))]
    [Migration("20220218113524_Init")]
    public partial class Init : Migration
    {
        /// <summary>
        /// EF Core creates migrations through this parameterless constructor.
        /// </summary>
        public Init()
        {
        }
    }
}

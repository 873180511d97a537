/*
 * Declares one method that builds MonolithSettings from a supplied IConfiguration.
 */
using Aura.Printing.Domain.Configurations;
using Microsoft.Extensions.Configuration;

namespace Aura.Printing.Domain.Services;

public interface IMonolithConfigurationService
{
    MonolithSettings GetSectionMonolithSettings(IConfiguration configuration);
}

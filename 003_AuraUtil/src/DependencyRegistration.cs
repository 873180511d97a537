/*
 * Extension methods that register this library's services in the DI container. Each one uses
 * TryAdd, so an earlier registration of the same service wins and a second call adds nothing. The
 * three email methods each register a different IEmailSender; only the first one called takes
 * effect, because later TryAddSingleton calls for IEmailSender are skipped.
 */
using Aura.Util.MassTransit;
using Aura.Util.Services;
using Aura.Util.Services.Email;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using System;

namespace Aura.Util;

using Microsoft.Extensions.Options;
using SendGrid;
using Azure.Communication.Email;
using Microsoft.AspNetCore.Authentication;

public static class DependencyRegistration
{
    public static IServiceCollection AddUtilDI(this IServiceCollection services) {
        // These console lines mark progress through the registrations and have no effect on them.
        Console.WriteLine("monolith服务BaseFileService配置初始化");
        services.TryAddSingleton<Aura.Util.Services.IBaseFileService,  Aura.Util.Services.BaseFileService>();
        Console.WriteLine("monolith服务BaseFileService配置初始化-1");
        services.TryAddSingleton<IHasher, Hasher>();
        Console.WriteLine("monolith服务BaseFileService配置初始化-2");
        services.TryAddSingleton<ICancellationService, CancellationService>();
        Console.WriteLine("monolith服务BaseFileService配置初始化-3");
        services.TryAddSingleton<IServiceForScoped, ServiceForScoped>();
        Console.WriteLine("monolith服务BaseFileService配置初始化结束");
        return services;
    }
    /// <summary>
    /// Выбор клиента SMTP
    /// </summary>
    /// <param name="services">Сервис-провайдер для инжекции</param>
    /// <param name="configuration">Конфигурация сервиса</param>
    public static IServiceCollection AddSMTPEmailSender(this IServiceCollection services, IConfiguration configuration)
    {
        // The factory binds SMTPEmailSenderSettings itself when the client singleton is first
        // resolved, separately from the IOptions registration below; both read the same
        // SMTPEmailSenderSettings section.
        services.TryAddSingleton<ISmtpClient>( a =>
        {
            var settings = new SMTPEmailSenderSettings();
            configuration.GetSection("SMTPEmailSenderSettings").Bind(settings);
            return new SmtpClientWrapper(settings);
        });
        services.Configure<SMTPEmailSenderSettings>(configuration.GetSection("SMTPEmailSenderSettings"));
        services.TryAddSingleton<IEmailSender, SMTPEmailSender>();
        return services;
    }

    /// <summary>
    /// Выбор клиента SendGrid
    /// </summary>
    /// <param name="services">Сервис-провайдер для инжекции</param>
    /// <param name="configuration">Конфигурация сервиса</param>
    public static IServiceCollection AddSendGridEmailSender(this IServiceCollection services, IConfiguration configuration)
    {
        // SendGridClient is built from the bound ApiKey on first resolution; the IOptions
        // registration below is what SendGridEmailSender reads for its sender address.
        services.TryAddSingleton<ISendGridClient>( a =>
        {
            var settings = new SendGridEmailSenderSettings();
            configuration.GetSection("SendGridEmailSenderSettings").Bind(settings);
            return new SendGridClient(settings.ApiKey);
        });
        services.Configure<SendGridEmailSenderSettings>(configuration.GetSection("SendGridEmailSenderSettings"));
        services.TryAddSingleton<IEmailSender, SendGridEmailSender>();
        return services;
    }
    /// <summary>
    /// Выбор клиента от Microsoft
    /// </summary>
    /// <param name="services">Сервис-провайдер для инжекции</param>
    /// <param name="configuration">Конфигурация сервиса</param>
    public static IServiceCollection AddAzureEmailSender(this IServiceCollection services, IConfiguration configuration)
    {
        // EmailClient is created from the configured ConnectionString on first resolution;
        // AzureEmailSender receives it together with the bound AzureEmailSenderSettings, from
        // which it takes the sender address.
        services.TryAddSingleton<EmailClient>( a =>
        {
            var settings = new AzureEmailSenderSettings();
            configuration.GetSection("AzureEmailSenderSettings").Bind(settings);
            return new EmailClient(settings.ConnectionString);
        });
        services.Configure<AzureEmailSenderSettings>(configuration.GetSection("AzureEmailSenderSettings"));
        services.TryAddSingleton<IEmailSender, AzureEmailSender>();
        return services;
    }
}

// The host's part, and no more: the stand-in host with the plug-in installed, its configure page
// served at http://127.0.0.1:5000/Admin/OutOfStock/Configure, the plug-in uninstalled on stop.
using System;
using System.IO;
using MelveVo.Plugin.Misc.OutOfStockLast;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Nop.Core.Infrastructure;
using Nop.Data.Migrations;
using Nop.Services.Events;
using Nop.Web.Areas.Admin.Models.Common;

var pluginAssembly = typeof(OutOfStockLastPlugin).Assembly;
var database = Path.Combine(AppContext.BaseDirectory, "host.db");
// Each run starts from a new SQLite file; File.Delete does nothing when the file is absent.
File.Delete(database);

var builder = WebApplication.CreateBuilder(args);
// The factory registers the host's services and the plug-in's registrars and consumers. The host
// folder is what ~/ maps to.
builder.Host.UseServiceProviderFactory(new NopServiceProviderFactory(
    Path.Combine(AppContext.BaseDirectory, "host"), $"Data Source={database}", pluginAssembly));
// Without this part, MVC would not find the controllers in the plug-in's assembly.
builder.Services.AddControllersWithViews().AddApplicationPart(pluginAssembly);
builder.WebHost.UseUrls("http://127.0.0.1:5000");

var app = builder.Build();
// OutOfStockController carries [Area("Admin")], so /Admin/OutOfStock/Configure reaches its
// Configure action.
app.MapControllerRoute("areas", "{area:exists}/{controller}/{action}");

var migrationManager = app.Services.GetRequiredService<IMigrationManager>();
var plugin = ActivatorUtilities.CreateInstance<OutOfStockLastPlugin>(app.Services);
// The up migrations are collected before InstallAsync runs; the printed expressions are only
// collected, not run against the database.
migrationManager.ApplyUpMigrations(pluginAssembly);
await plugin.InstallAsync();
foreach (var expression in migrationManager.Expressions)
    Console.WriteLine($"Installed: {expression}");

var warnings = new SystemWarningCreatedEvent();
// The plug-in's consumers of this event may add entries to the list printed below.
await app.Services.GetRequiredService<IEventPublisher>().PublishAsync(warnings);
foreach (var warning in warnings.SystemWarnings)
    Console.WriteLine($"{warning.Level}: {warning.Text}");

await app.StartAsync();
await app.WaitForShutdownAsync();

// Uninstall runs in the reverse order of install: first the plug-in, then the down migrations,
// which are taken in reverse version order.
await plugin.UninstallAsync();
migrationManager.ApplyDownMigrations(pluginAssembly);
Console.WriteLine("Uninstalled the plug-in.");

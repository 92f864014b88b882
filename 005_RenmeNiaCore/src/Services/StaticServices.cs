/*
 * Keeps a process-wide dependency pool and exposes the environment, tracer and configuration
 * services as lookups into it, resolved on every access. InitDefault registers the built
 * configuration and then the environment, log and tracer services. The tracer resolves the
 * environment and log services from the pool only when it needs them, so all of them must be
 * registered before tracing is used.
 */
using RenmeNia.Core.Services.Dependency;
using RenmeNia.Core.Services.EnvironmentServices;
using RenmeNia.Core.Services.Logging;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;

namespace RenmeNia.Core.Services {
  public static class StaticServices {
    #region Stored values
    /// <summary>
    /// Settable, so replacing the pool changes what every accessor below resolves.
    /// </summary>
    public static IDependencyService Pool {
      get; set;
    } = new DependencyService();
    #endregion
    #region Services
    public static EnvironmentService Environment {
      get {
        return Pool.GetDependency<EnvironmentService>();
      }
    }
    public static ITracerService Tracer {
      get {
        return Pool.GetDependency<ITracerService>();
      }
    }
    #endregion
    #region Configuration
    public static IConfiguration Configuration {
      get {
        return Pool.GetDependency<IConfiguration>();
      }
    }
    public static void InitDefault(IConfigurationBuilder config = null) {
      if (config is null) {
        config = GetDefaultConfigurationBuilder();
      }
      Pool.RegisterSingleton<IConfiguration>(config.Build());


      EnvironmentService.Register(Pool);
      LogService.Register(Pool);
      TracerService.Register(Pool);
    }

    public static IConfigurationBuilder GetDefaultConfigurationBuilder() {
      var basePath = AppContext.BaseDirectory;

      var builder = new ConfigurationBuilder()
        .SetBasePath(basePath);

      void AddJson(string name) {
        // Adding the file only when it exists keeps Build from failing when appsettings.json is
        // absent.
        if (File.Exists(Path.Combine(basePath, name)))
          builder.AddJsonFile(name);
      }
      AddJson("appsettings.json");

      return builder;
    }
    #endregion
  }
}

namespace RenmeNia.Core.Services {
	/// <summary>
	/// Forwards unchanged to StaticServices.InitDefault.
	/// </summary>
	[System.Obsolete("Use StaticServices instead")]
	public static class StaticWindowsServices {
    public static void InitDefault(IConfigurationBuilder config = null) {
        StaticServices.InitDefault(config);
    }
	}
}

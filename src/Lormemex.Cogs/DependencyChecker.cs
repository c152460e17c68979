/*
 * Verifies that a fixed set of native libraries can be found on disk. Check builds a search list
 * from the PATH variable, the executing assembly's folder and the current directory, and looks for
 * each name from GetDependencies in every folder. Names it cannot find go into a static list,
 * which MissingDependencies exposes until the next Check. GetDependencyPath separately builds a
 * per-version folder under local application data.
 */
using Lormemex.Cogs.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Lormemex.Cogs
{
  public class DependencyChecker
  {
    /// <summary>
    /// Attempts to check if the dependencies are validated.
    /// </summary>
    /// <returns>True if found, otherwise false.</returns>
    public static bool Check()
    {
      log.Info("Checking dependencies...");

      // The list is static and shared, so clearing it here makes MissingDependencies reflect only
      // the latest run.
      missingDependencies.Clear();

      var dependencies = GetDependencies();

      // Entries are split on ';', the Windows PATH separator; the assembly folder and the current
      // directory are searched after every PATH entry.
      List<string> paths = System.Environment.GetEnvironmentVariable("path").Split(';').ToList();
      paths.Add(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
      paths.Add(Directory.GetCurrentDirectory());

      foreach (var dependency in dependencies)
      {
        log.DebugFormat("Checking dependency {0}...", dependency);

        var dependencyFound = false;
        // The loop does not stop at the first hit, so every folder that holds the file gets
        // logged.
        foreach (var path in paths)
        {
          try
          {
            if (File.Exists(Path.Combine(path, dependency)))
            {
              dependencyFound = true;
              log.DebugFormat("Dependency {0} found at {1}.", dependency, Path.Combine(path, dependency).ToString());
            }
          }
          catch (ArgumentException)
          {
            // Path.Combine can throw ArgumentException for a PATH entry with invalid characters;
            // that folder is then skipped for this name only.
            log.WarningFormat("Path invalid for {0} in {1}.", dependency, path);
          }
        }

        if (!dependencyFound)
        {
          missingDependencies.Add(dependency);
          log.WarningFormat("Dependency missing: {0}.", dependency);
        }
      }

      if (missingDependencies.Count > 0)
      {
        log.WarningFormat("{0} missing dependencies found.", missingDependencies.Count);
        return false;
      }
      else
      {
        log.Info("Checking dependencies succeeded.");
        return true;
      }
    }

    /// <summary>
    /// Get a list of the missing dependencies from a previous call to <see cref="Check"/>.
    /// </summary>
    public static List<string> MissingDependencies
    {
      get { return missingDependencies; }
    }

    /// <summary>
    /// Gets the dependency path for this version
    /// </summary>
    /// <returns></returns>
    public static string GetDependencyPath()
    {
      var commonFolder = Path.Combine(
                           Path.Combine(
                             Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                             "Lormemex Digital"),
                           "Cogs");

      var currentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

      return Path.Combine(commonFolder, currentVersion);
    }

    /// <summary>
    /// Gets list of dependencies checked by this dependency checker.
    /// </summary>
    /// <returns></returns>
    public static string[] GetDependencies()
    {
      return new[] { "Cogs.Foundation.x64.Release.dll",
        "Cogs.Rendering.x64.Release.dll",
        "Cogs.Core.x64.Release.dll"
      };
    }

    private static readonly ILog log = LogManager.GetLogger(typeof(DependencyChecker));
    private static List<string> missingDependencies = new List<string>();
  }
}

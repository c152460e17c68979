using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Lormemex.Cogs
{
  /// <summary>
  /// Holds at most one service per key. The key is the type argument T, not the object's runtime
  /// type, so Set&lt;IFoo&gt;(x) is found only through IFoo.
  /// </summary>
  public sealed class ServiceStore : IDisposable
  {
    ConcurrentDictionary<Type, object> services = new ConcurrentDictionary<Type, object>();

    /// <summary>
    /// Get a service implementing `T`. A `ArgumentException` will be thrown if service can not be found for any service provider.
    /// </summary>
    /// <typeparam name="T">Service interface to look for.</typeparam>
    /// <returns>Instance of type 'T'.</returns>
    public T Get<T>() where T : class
    {
      var service = TryGet<T>();
      if (service != default)
      {
        return service;
      }
      else
      {
        throw new ArgumentException("Service " + typeof(T).Name + " not available.");
      }
    }

    /// <summary>
    /// Get a service implementing `T`. If no service can be found, null is returned.
    /// </summary>
    /// <typeparam name="T">Service interface to look for.</typeparam>
    /// <returns>Instance of type `T` or null.</returns>
    public T TryGet<T>() where T : class
    {
      Type interfaceType = typeof(T);

      services.TryGetValue(interfaceType, out var service);
      return service as T;
    }

    /// <summary>
    /// Stores a service for type `T`. This is often a interface.
    /// </summary>
    /// <typeparam name="T">Interface type used to identify the service implementation.</typeparam>
    /// <param name="service">Service to store. Can not be empty.</param>
    /// <returns>The service added. If adding the service fails, `default` is returned.</returns>
    public T Set<T>(T service) where T : class
    {
      if (service == null)
      {
        throw new ArgumentNullException(nameof(service));
      }

      // A second Set for the same T keeps the first service and returns null.
      if (!services.TryAdd(typeof(T), service))
      {
        return default;
      }

      return service;
    }

    /// <summary>
    /// Removes a service stored in a initialization context.
    /// </summary>
    /// <typeparam name="T">Interface type used to identify the service implementation.</typeparam>
    /// <returns>True if removing the service succeeded, otherwise false.</returns>
    public bool Remove<T>() where T : class
    {
      Type interfaceType = typeof(T);

      return services.TryRemove(interfaceType, out var _);
    }

    public void Dispose()
    {
      // Each stored service that implements IDisposable is disposed. An exception from one skips
      // the remaining services and the Clear.
      foreach (var service in this.services)
      {
        (service.Value as IDisposable)?.Dispose();
      }

      services.Clear();
    }
  }
}

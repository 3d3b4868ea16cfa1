using System;
using System.Collections.Generic;
/// <summary>
/// Holds one service for each interface it is registered under.
/// </summary>
public class ServiceLocator {
    private readonly Dictionary<Type, IGameService> services = new Dictionary<Type, IGameService>();

    public static ServiceLocator Current { get; private set; }

    public static void Initialize() { Current = new ServiceLocator(); }

    public void Register<T>(T service) { services[typeof(T)] = (IGameService)service; }

    public T Get<T>() { return (T)services[typeof(T)]; }
}

// Stand-in for the MagicOnion RPC framework (not served by any registry here): an in-process
// replacement. A service or hub object is registered under an address; a client proxy hands each
// call to the object registered at its channel's address, passing the arguments and the reply
// through MessagePackSerializer as the wire would. Only the members this project calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;

namespace MagicOnion
{
    public interface IService<TSelf> { }

    public interface IStreamingHub<TSelf, TReceiver>
    {
        Task DisposeAsync();
    }

    /// <summary>The reply of one unary call; awaited directly or through ResponseAsync.</summary>
    public readonly struct UnaryResult<T>
    {
        readonly Task<T> task;
        public UnaryResult(T value) { task = Task.FromResult(value); }
        public UnaryResult(Task<T> task) { this.task = task; }
        public Task<T> ResponseAsync => task ?? Task.FromResult(default(T));
        public TaskAwaiter<T> GetAwaiter() => ResponseAsync.GetAwaiter();
    }

    /// <summary>A call that did not reach a server.</summary>
    public class RpcException : Exception
    {
        public RpcException(string message) : base(message) { }
    }

    /// <summary>Who is calling: the connection (channel) a server call came through.</summary>
    public class ServiceContext
    {
        static readonly AsyncLocal<ServiceContext> current = new AsyncLocal<ServiceContext>();
        public static ServiceContext Current { get => current.Value; internal set => current.Value = value; }
        public string ConnectionId { get; internal set; }
    }
}

namespace MagicOnion.Server
{
    /// <summary>The in-process "network": what is listening at each address.</summary>
    public static class MagicOnionServer
    {
        internal static readonly ConcurrentDictionary<string, List<object>> Services = new ConcurrentDictionary<string, List<object>>();

        /// <summary>Registers a service object; calls for any service interface it implements reach it.</summary>
        public static void Register(string address, object service) =>
            Services.GetOrAdd(address, _ => new List<object>()).Add(service);

        /// <summary>Registers a hub: each connection gets the hub object the factory makes for its receiver.</summary>
        public static void RegisterHub<THub, TReceiver>(string address, Func<TReceiver, THub> factory) =>
            Register(address, factory);

        public static void Unregister(string address) => Services.TryRemove(address, out _);

        internal static T Find<T>(string address) where T : class
        {
            if (Services.TryGetValue(address, out var list))
                foreach (var s in list)
                    if (s is T t) return t;
            throw new RpcException($"Unavailable: no server at {address}");
        }
    }
}

namespace MagicOnion.Client
{
    using MagicOnion.Server;

    /// <summary>A connection to a server address; its id tells the server who is calling.</summary>
    public class Channel
    {
        public string Target { get; }
        public string ConnectionId { get; } = Guid.NewGuid().ToString("N");
        public bool IsShutdown { get; private set; }
        public Channel(string host, int port) { Target = host + ":" + port; }
        public Task ShutdownAsync() { IsShutdown = true; return Task.CompletedTask; }
    }

    public static class MagicOnionClient
    {
        public static T Create<T>(Channel channel) where T : class
        {
            var proxy = DispatchProxy.Create<T, RemoteProxy>();
            ((RemoteProxy)(object)proxy).Init(channel, () => MagicOnionServer.Find<T>(channel.Target));
            return proxy;
        }
    }

    public static class StreamingHubClient
    {
        public static Task<THub> ConnectAsync<THub, TReceiver>(Channel channel, TReceiver receiver)
            where THub : class, IStreamingHub<THub, TReceiver> where TReceiver : class
        {
            if (channel.IsShutdown) throw new RpcException("channel is shut down");
            var factory = MagicOnionServer.Find<Func<TReceiver, THub>>(channel.Target);
            // The server reaches the client's receiver through the wire as well.
            var toClient = DispatchProxy.Create<TReceiver, RemoteProxy>();
            ((RemoteProxy)(object)toClient).Init(null, () => receiver);
            THub hub;
            var saved = ServiceContext.Current;
            ServiceContext.Current = new ServiceContext { ConnectionId = channel.ConnectionId };
            try { hub = factory(toClient); } finally { ServiceContext.Current = saved; }
            var proxy = DispatchProxy.Create<THub, RemoteProxy>();
            ((RemoteProxy)(object)proxy).Init(channel, () => hub);
            return Task.FromResult(proxy);
        }
    }

    /// <summary>Hands each call to the target, passing arguments and reply through MessagePack.</summary>
    public class RemoteProxy : DispatchProxy
    {
        Channel channel;
        Func<object> target;

        internal void Init(Channel channel, Func<object> target) { this.channel = channel; this.target = target; }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            var ps = method.GetParameters();
            var sent = new object[args.Length];
            for (int i = 0; i < args.Length; i++) sent[i] = Wire(ps[i].ParameterType, args[i]);
            var ret = method.ReturnType;
            if (ret.IsGenericType && ret.GetGenericTypeDefinition() == typeof(UnaryResult<>))
                return typeof(RemoteProxy).GetMethod(nameof(Unary), BindingFlags.NonPublic | BindingFlags.Instance)
                    .MakeGenericMethod(ret.GetGenericArguments()[0]).Invoke(this, new object[] { method, sent });
            if (ret.IsGenericType && ret.GetGenericTypeDefinition() == typeof(Task<>))
                return typeof(RemoteProxy).GetMethod(nameof(Call), BindingFlags.NonPublic | BindingFlags.Instance)
                    .MakeGenericMethod(ret.GetGenericArguments()[0]).Invoke(this, new object[] { method, sent });
            if (ret == typeof(Task)) return Call<object>(method, sent);
            Run(method, sent); // a receiver call: fire and forget
            return null;
        }

        object Run(MethodInfo method, object[] args)
        {
            if (channel != null && channel.IsShutdown) throw new RpcException("channel is shut down");
            var saved = ServiceContext.Current;
            if (channel != null) ServiceContext.Current = new ServiceContext { ConnectionId = channel.ConnectionId };
            try { return method.Invoke(target(), args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            finally { ServiceContext.Current = saved; }
        }

        UnaryResult<T> Unary<T>(MethodInfo method, object[] args) => new UnaryResult<T>(UnaryAsync<T>(method, args));

        async Task<T> UnaryAsync<T>(MethodInfo method, object[] args)
        {
            await Task.Yield(); // a reply never comes back within the call, as on the wire
            var reply = await ((UnaryResult<T>)Run(method, args)).ResponseAsync;
            return (T)Wire(typeof(T), reply);
        }

        async Task<T> Call<T>(MethodInfo method, object[] args)
        {
            await Task.Yield();
            var task = (Task)Run(method, args);
            await task;
            if (typeof(T) == typeof(object)) return default;
            return (T)Wire(typeof(T), ((Task<T>)task).Result);
        }

        static object Wire(Type type, object value) =>
            MessagePackSerializer.Deserialize(type, MessagePackSerializer.Serialize(type, value));
    }
}

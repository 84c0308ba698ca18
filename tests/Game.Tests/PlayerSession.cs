using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// A fresh run of the player, as if the program were started anew: the game, the engine
    /// stand-in and the player are loaded into their own load context, so no static state is
    /// shared with other runs. Commands go through the player's CommandRunner.
    /// </summary>
    public sealed class PlayerSession : IDisposable
    {
        sealed class Context : AssemblyLoadContext
        {
            public Context() : base("player", true) { }

            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return name.Name is "Player" or "Assembly-CSharp" or "UnityEngine" && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }

        readonly Context context = new Context();
        readonly AssemblyLoadContext.ContextualReflectionScope scope;
        readonly dynamic runner;
        readonly Assembly game;

        public PlayerSession(int seed = 1, string prefs = null)
        {
            scope = context.EnterContextualReflection();
            var player = context.LoadFromAssemblyName(new AssemblyName("Player"));
            game = context.LoadFromAssemblyName(new AssemblyName("Assembly-CSharp"));
            runner = Activator.CreateInstance(player.GetType("Player.CommandRunner"), prefs, (int?)seed);
        }

        public static PlayerSession Start(string scene, int seed = 1, string prefs = null)
        {
            var session = new PlayerSession(seed, prefs);
            session.Start(scene);
            return session;
        }

        public void Start(string scene) { runner.Start(scene); }

        /// <summary>Runs a command and returns what it printed.</summary>
        public string Do(string command) { return runner.Execute(command); }

        public string Output { get { return string.Join("\n", (System.Collections.Generic.IEnumerable<string>)runner.Output); } }

        public Type Type(string name) { return game.GetType(name) ?? context.Assemblies.Select(a => a.GetType(name)).First(t => t != null); }

        /// <summary>A static member of a game type: a field, a property, or a method called
        /// with the arguments given (an enum argument may be given by name; optional parameters
        /// left out take their defaults).</summary>
        public object Static(string type, string member, params object[] args)
        {
            var t = Type(type);
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            var field = t.GetField(member, flags);
            if (field != null)
                return field.GetValue(null);
            var property = t.GetProperty(member, flags);
            if (property != null)
                return property.GetValue(null);
            var method = t.GetMethods(flags).First(m => m.Name == member && !m.IsGenericMethod && m.GetParameters().Length >= args.Length
                && m.GetParameters().Skip(args.Length).All(p => p.IsOptional));
            var values = method.GetParameters().Select((p, i) => i >= args.Length ? p.DefaultValue
                : args[i] is string name && p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, name) : args[i]).ToArray();
            return method.Invoke(null, values);
        }

        /// <summary>The first live object of that name, or its component of the type named.</summary>
        public dynamic Find(string name, string type = null)
        {
            dynamic found = ((System.Collections.Generic.IEnumerable<dynamic>)Static("UnityEngine.EngineLoop", "LiveObjects")).First(o => o.name == name);
            return type == null ? found : found.GetComponent(Type(type));
        }

        /// <summary>A field of an object, public or not, declared on its type or a base type.</summary>
        public static object Get(object target, string field)
        {
            for (var t = target.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                    return f.GetValue(target);
            }
        }

        /// <summary>A BufferManager value, by its BufferManagerVars name.</summary>
        public object Var(string key)
        {
            var method = Type("OBTAVEL.BufferManager").GetMethod("GetVar").MakeGenericMethod(typeof(object));
            return method.Invoke(null, new[] { Enum.Parse(Type("BufferManagerVars"), key) });
        }

        /// <summary>A test's own successful purchase: the store's success path for the SKU, as the
        /// real store would call it.</summary>
        public void Buy(string sku)
        {
            var provider = Type("OBTAVEL.IAP.UnityIAPProvider");
            object store = provider.GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object products = Type("UnityEngine.Purchasing.IStoreController").GetProperty("products").GetValue(store);
            object product = products.GetType().GetMethod("WithID").Invoke(products, new object[] { sku });
            provider.GetMethod("ProcessPurchase").Invoke(Activator.CreateInstance(provider), new[] { Activator.CreateInstance(Type("UnityEngine.Purchasing.PurchaseEventArgs"), product) });
        }

        /// <summary>Sets a BufferManager value, by its BufferManagerVars name.</summary>
        public void SetVar(string key, object value)
        {
            var method = Type("OBTAVEL.BufferManager").GetMethod("SetVar").MakeGenericMethod(value.GetType());
            method.Invoke(null, new[] { Enum.Parse(Type("BufferManagerVars"), key), value });
        }

        /// <summary>Sets a field of the settings asset, before the game reads it.</summary>
        public void Setting(string field, object value)
        {
            var settings = Static("OBTAVEL.OBTAVELSettings", "settings");
            settings.GetType().GetField(field).SetValue(settings, value);
        }

        public void Dispose()
        {
            scope.Dispose();
            context.Unload();
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using FennoDex.Action;
using FennoDex.Application;
using UnityEngine;
using UnityEngine.StandIn;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Does the host's part as Unity would: a fresh engine and game (as a new process would start),
    /// the application object with its action processor, the server stand-in, and frames.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public readonly GameObject App;
        public readonly GameObject Scene;
        public GameServer.Server Server;

        /// <summary>launchScene: the objects of the Launch scene (see example/LaunchScene.cs), which boots.</summary>
        public Host(bool startServer = true, bool launchScene = false)
        {
            Player.Reset();
            ResetStatics();
            Player.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            if (startServer)
            {
                Server = new GameServer.Server(DataDir);
                PlayerPrefs.SetString("GateIp", Server.Url);
            }
            if (launchScene)
            {
                PlayerPrefs.SetString("VersionName", "1.0.0");
                Scene = LaunchScene.Build();
                App = GameObject.Find("Application");
                return;
            }
            App = new GameObject("Application");
            App.AddComponent<FennoDexApplication>();
            App.AddComponent<ActionProcessor>().actionList = new ActionCollection();
        }

        static Dictionary<FieldInfo, object> initial;

        /// <summary>The game's static state as in a new process: values as first set, collections emptied,
        /// singletons and references to scene objects cleared.</summary>
        static void ResetStatics()
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type t in typeof(FennoDexApplication).Assembly.GetTypes())
                if (!t.ContainsGenericParameters)
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral) fields.Add(f);
                }
            if (initial == null)
            {
                initial = new Dictionary<FieldInfo, object>();
                foreach (FieldInfo f in fields)
                    if (!f.IsInitOnly && (f.FieldType.IsValueType || f.FieldType == typeof(string))) initial[f] = f.GetValue(null);
            }
            foreach (FieldInfo f in fields)
            {
                object value = f.GetValue(null), first;
                if (initial.TryGetValue(f, out first)) f.SetValue(null, first);
                else if (!f.IsInitOnly && (value is UnityEngine.Object || f.FieldType == f.DeclaringType)) f.SetValue(null, null);
                else if (value != null && !(value is Array) && value.GetType().GetMethod("Clear", Type.EmptyTypes) != null) value.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(value, null);
            }
        }

        /// <summary>The repository's data/ folder.</summary>
        public static string DataDir
        {
            get
            {
                string dir = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "Game.slnx")))
                    dir = Path.GetDirectoryName(dir);
                return Path.Combine(dir, "data");
            }
        }

        /// <summary>An action on the object's processor, as the inspector would wire it.</summary>
        public static T AddAction<T>(GameObject holder, string fireKey) where T : AbstractAction
        {
            T action = holder.AddComponent<T>();
            action.fireKey = fireKey;
            ActionCollectionItem item = new ActionCollectionItem();
            item.Action = action;
            holder.GetComponent<ActionProcessor>().actionList.Param.Add(item);
            return action;
        }

        /// <summary>Runs frames until the condition holds; false if it never does.</summary>
        public bool RunUntil(Func<bool> done, int frames = 300)
        {
            for (int i = 0; i < frames; i++)
            {
                if (done()) return true;
                Player.Frame(0.04f);
            }
            return done();
        }

        public void Dispose()
        {
            Player.Reset();
            if (Server != null) Server.Dispose();
            if (Directory.Exists(Player.PersistentDataPath)) Directory.Delete(Player.PersistentDataPath, true);
        }
    }
}

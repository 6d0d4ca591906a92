using System;
using System.Reflection;
using System.Reflection.Emit;
using com.game.start;
using Server;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on a fresh process-like state: every static of the game
/// assembly (singletons, engine scene, timers) is reset first.
/// </summary>
public static class GameHarness
{
    public static GameServer Server
    {
        get { return Singleton<GameServer>.Instance; }
    }

    public static void Reset()
    {
        foreach (Type type in typeof(GameStart).Assembly.GetTypes())
        {
            ResetStatics(type);
            if (type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type.GetConstructor(Type.EmptyTypes) != null)
            {
                ResetStatics(typeof(Singleton<>).MakeGenericType(type));
            }
            for (Type b = type.BaseType; b != null; b = b.BaseType)
            {
                if (b.IsGenericType && !b.ContainsGenericParameters)
                {
                    ResetStatics(b);
                }
            }
        }
    }

    private static void ResetStatics(Type type)
    {
        if (type.ContainsGenericParameters)
        {
            return;
        }
        foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            if (!f.IsLiteral && !f.IsInitOnly)
            {
                f.SetValue(null, null);
            }
        }
        if (type.TypeInitializer != null)
        {
            // Reflection will not run an initializer twice; a call from emitted code does.
            DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
    }

    // Resets, lets the test set up the server, then starts the game and runs frames to log in.
    public static void Start(Action<GameServer> setUp = null)
    {
        Reset();
        if (setUp != null)
        {
            setUp(Server);
        }
        new GameObject("Game").AddComponent<GameStart>();
        Frames(3);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(0.1f);
        }
    }

    public static void Seconds(float seconds)
    {
        Frames((int)Math.Round(seconds * 10));
    }

    public static void Tap(Component widget)
    {
        widget.gameObject.SendMessage("OnClick");
    }
}

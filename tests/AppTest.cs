using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MXFramework.UI;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the main scene as the player does, with stdout captured.</summary>
public abstract class AppTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    /// <summary>Every UserModel.UpdateValue since the start, as "key=value".</summary>
    protected readonly List<string> Sent = new List<string>();

    protected AppTest()
    {
        Console.SetOut(output);
        Model.IsFirstTimeOpenARScene = true;
        Model.valueUpdateEvent += Record;
        Player.Start();
    }

    void Record(object sender, ValueUpdateEvenArgs e) => Sent.Add(e.key + "=" + e.newValue);

    protected static UserModel Model => ModelMgr.Instance.GetModel<UserModel>();

    protected string Output => output.ToString();

    protected static void Run(params string[] commands) => Array.ForEach(commands, Player.Run);

    /// <summary>How many active objects have a path that ends with the name.</summary>
    protected static int Count(string name) => Player.FindAll(name).Count();

    protected static GameObject Get(string name) => Player.Find(name);

    protected static Vector3 Position(string name) => Get(name).transform.localPosition;

    public void Dispose()
    {
        Model.valueUpdateEvent -= Record;
        Console.SetOut(console);
    }
}

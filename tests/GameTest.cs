using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays in a fresh working folder (its own PlayerPrefs) through the host's commands.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("game").FullName);
        SyGameDataMgr.isLocal = false;
        // A free port on this machine: the server is down unless a test starts one there.
        ServerTest.FreePort(out NetMgr.ServerUrl);
        UnityEngine.Random.InitState(7);
        FreshDispatcher();
    }

    /// <summary>As in a new process, no handler of an earlier start is left.</summary>
    static void FreshDispatcher()
    {
        typeof(GameEventConter).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.Equal("", Host.Run(line));
            Assert.Empty(Engine.Errors);
        }
    }

    /// <summary>Starts as the player does; a new player signs in. Guide 5 is past the new-player steps.</summary>
    protected static void Play(int guide = 5, params string[] args)
    {
        FreshDispatcher();
        Host.Start(args);
        Run("wait 1");
        if (Find("Canvas/Authorization") != null)
            Run("click Authorization", "wait 0.5");
        if (guide > 0)
            SyGameBasicData.PlayerGuide = guide;
    }

    protected static GameObject Find(string path) { return GameObject.Find(path); }
    protected static Transform Box(string name) { return Find("Board/" + (name[0] == 'L' ? "LeftBoxList/" : "RightBoxList/") + name).transform; }
    protected static BasicItem Item(string box) { return Box(box).childCount == 0 ? null : Box(box).GetChild(0).GetComponent<BasicItem>(); }
    protected static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    protected static bool Shows(string window) { return Find("UIMgr/" + window) != null; }
    protected static Ball[] Balls() { return Find("Plinko/Balls").transform.Cast<Transform>().Select(t => t.GetComponent<Ball>()).ToArray(); }

    /// <summary>The texts of the tips showing now.</summary>
    protected static string News()
    {
        return string.Join("|", CanvasNewsMgr.ins.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
            .Select(t => t.GetComponent<Text>().text));
    }

    /// <summary>Puts balls of these levels in the first empty boxes, as bought balls are.</summary>
    protected static void Balls(params int[] levels)
    {
        // Kept clear of the build level-up offer that every BuyNum buys bring.
        SyGameGetCostData.BuyNum += levels.Length;
        foreach (int level in levels) SynthesisMgr.ins.addNewBall(level);
        Run("wait 0.1");
    }
}

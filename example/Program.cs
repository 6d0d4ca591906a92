using System;
using Com.Game.Module.TeamCopy;
using com.game.start;
using com.game.vo;
using Server;
using UnityEngine;

// The host's part: a GameObject with GameStart, then frames.
public static class Program
{
    public static void Main()
    {
        new GameObject("Game").AddComponent<GameStart>();
        Run(1);
        Console.WriteLine("已登录: " + MeVo.instance.name + " 等级 " + MeVo.instance.Level);
        ShowTeamHookPanel();
    }

    private static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            Engine.Frame(0.1f);
        }
    }

    // The stand-in renderer: the text of a screen's active labels.
    private static void Print(string title, GameObject screen)
    {
        Console.WriteLine("== " + title);
        foreach (UILabel label in screen.GetComponentsInChildren<UILabel>())
        {
            if (!string.IsNullOrEmpty(label.text))
            {
                Console.WriteLine("  " + label.name + ": " + label.text);
            }
        }
    }

    // The team hook dungeon: enter its map, a wave is cleared, the panel shows the run.
    private static void ShowTeamHookPanel()
    {
        Singleton<GameServer>.Instance.EnterMap(4001, 600);
        Run(0.5f);
        Singleton<GameServer>.Instance.HookWave(12345678, 1550);
        Run(0.5f);
        Print("组队挂机", Singleton<TeamDungeonHookTipsView>.Instance.gameObject);
    }
}

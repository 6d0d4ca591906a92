using System;
using Com.Game.Module.Copy;
using Server;
using com.game.start;
using com.game.vo;
using UnityEngine;

// The host's part: a GameObject with GameStart, then frames.
public static class Program
{
    public static void Main()
    {
        new GameObject("Game").AddComponent<GameStart>();
        Run(1);
        Console.WriteLine("已登录: " + MeVo.instance.name + " 等级 " + MeVo.instance.Level);
        ShowCopyTips();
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

    // A normal dungeon run, past its first threshold (60 s).
    private static void ShowCopyTips()
    {
        Singleton<GameServer>.Instance.EnterMap(3001, 300);
        Run(70);
        Print("副本倒计时", Singleton<CopyTipsView>.Instance.gameObject);
    }
}

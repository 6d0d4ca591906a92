using System;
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
        ShowFortunecat();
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

    // The gold fortune-cat roulette: open it, make one free draw.
    private static void ShowFortunecat()
    {
        com.game.module.Fortunecat.FortunecatGoldView view = Singleton<com.game.module.Fortunecat.FortunecatGoldView>.Instance;
        view.OpenView();
        Run(4);
        view.FindInChild<Button>("choujiang/btn_one").gameObject.SendMessage("OnClick");
        Run(8);
        Print("金币招财", view.gameObject);
    }
}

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
        ShowNewFirstPay();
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

    // The first top-up offer with the player's model.
    private static void ShowNewFirstPay()
    {
        com.game.module.Mall.NewFirstPayView view = Singleton<com.game.module.Mall.NewFirstPayView>.Instance;
        view.OpenView();
        Run(1);
        Print("首充", view.gameObject);
        GameObject role = view.FindChild("anchor/Panel/modelContainer/Role");
        Console.WriteLine("  模型: " + role.transform.localPosition + " 子物体 " + role.transform.childCount);
    }
}

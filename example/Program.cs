using System;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.Fortunecat;
using com.game.module.Mall;
using com.game.start;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.TeamCopy;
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
        ShowDailyCopyItem();
        ShowNewFirstPay();
        ShowTeamHookPanel();
        ShowCopyTips();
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

    // The daily-dungeon list's part: the highest difficulty open at the player's level.
    private static void ShowDailyCopyItem()
    {
        GameObject prefab = null;
        AssetManager.Instance.LoadAsset<GameObject>("UI/DungeonEnter/DailyCopyItem.assetbundle", go => prefab = go, null, true, true, false, false, true);
        Run(0.1f);
        DailyCopyItem item = GameObject.Instantiate(prefab).GetComponent<DailyCopyItem>();
        item.Init();
        SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(137);
        item.SetInfo(vo.need_lvl.Count(lvl => lvl <= MeVo.instance.Level) - 1, vo, true);
        Run(0.1f);
        Print("DailyCopyItem", item.gameObject);
    }

    // The first top-up offer with the player's model.
    private static void ShowNewFirstPay()
    {
        NewFirstPayView view = Singleton<NewFirstPayView>.Instance;
        view.OpenView();
        Run(1);
        Print("首充", view.gameObject);
        GameObject role = view.FindChild("anchor/Panel/modelContainer/Role");
        Console.WriteLine("  模型: " + role.transform.localPosition + " 子物体 " + role.transform.childCount);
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

    // A normal dungeon run, past its first threshold (60 s).
    private static void ShowCopyTips()
    {
        Singleton<GameServer>.Instance.EnterMap(3001, 300);
        Run(70);
        Print("副本倒计时", Singleton<CopyTipsView>.Instance.gameObject);
    }

    // The gold fortune-cat roulette: open it, make one free draw.
    private static void ShowFortunecat()
    {
        FortunecatGoldView view = Singleton<FortunecatGoldView>.Instance;
        view.OpenView();
        Run(4);
        view.FindInChild<Button>("choujiang/btn_one").gameObject.SendMessage("OnClick");
        Run(8);
        Print("金币招财", view.gameObject);
    }
}

/*
 * Drives one selectable entry in a daily dungeon list. Init must run first: it caches the child
 * widgets and wires the toggle and mask callbacks that SetInfo and OnStateChange depend on.
 * SetInfo fills the entry from a config record and the player's own record for it, and covers it
 * with a clickable mask unless the player's level meets the requirement and the previous tier was
 * cleared. Selecting the entry passes its map name and grade to DailyDungeonMode, stores the
 * target map in CopyMode, and for three activity keys may ask TeamControl to move a led team to
 * that map.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.Utils;
using com.game.vo;
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Home;
using Com.Game.Module.Copy;
using com.game.start;
using com.game.module.test;
using Assets.Scripts.com.game.module.DungeonEnter;
using PCustomDataType;
using com.game.manager;
using XLua;
using com.game.module.Team;
using Com.Game.Tool;

[Hotfix(HotfixFlag.Stateless)]
public class DailyCopyItem : MonoBehaviour {
	UIWidgetContainer mask;
    UILabel openLvl;

    /// <summary>
    /// Filled by Init from the children named "0", "1" and "2" under starList; SetStar walks this
    /// list.
    /// </summary>
    List<UISprite> Starlist = new List<UISprite>();
    UISprite Level;
    GameObject star;

    UIToggle tog;
    int Index;

    uint MapID;
    SysDailyActivityDungeonVo InfoVo;
    PDungeonDailyInfo pdInfo;
    /// <summary>
    /// Tier names indexed by entry index; SetInfo reads index - 1 to name the tier that must be
    /// cleared first.
    /// </summary>
    string[] LevelGroup = { "简单", "普通", "精英", "困难", "噩梦", "地狱", "炼狱", "深渊" };
    public void Init() {
        tog = this.gameObject.FindInChild<UIToggle>();
        mask = this.gameObject.FindInChild<UIWidgetContainer>("Mask");

        Level = this.gameObject.FindInChild<UISprite>("Level");
        openLvl = this.gameObject.FindInChild<UILabel>("lab_name");
        star = this.gameObject.FindChild("starList");
        for (int i = 0; i < 3; i++) {
            UISprite temp = star.FindInChild<UISprite>(i.ToString());
            Starlist.Add(temp);
        }

        tog.onStateChange = OnStateChange;
        mask.onClick = OnMaskClick;
    }
    void OnMaskClick(GameObject go) {
        MessageManager.Show("该关卡尚未开启");
    }

    /// <summary>
    /// Acts only when the toggle turns on. Index picks this entry's map out of InfoVo, so SetInfo
    /// must have run before the toggle can fire.
    /// </summary>
    public void OnStateChange(bool state) {
        if (state == true) {
            SysMapVo svo = BaseDataMgr.instance.GetMapVo(InfoVo.map_id[Index]);
            Singleton<DailyDungeonMode>.Instance.DataUpdateWithParam((uint)DailyDungeonMode.DailyDungeonUpdateKeyType.DailyDungeonUpdateKeyType_mapName, svo.memo1);
            // A missing player record counts as grade 0.
            int grade = 0;
            if (pdInfo != null) {
                grade = pdInfo.grade;
            }
            else {
                grade = 0;
            }
            Singleton<DailyDungeonMode>.Instance.DataUpdateWithParam((uint)DailyDungeonMode.DailyDungeonUpdateKeyType.DailyDungeonUpdateKeyType_grade, grade);
            Singleton<CopyMode>.Instance.NowTeamToMap = InfoVo.map_id[Index];
            if (InfoVo.unikey == 137 || InfoVo.unikey == 321||InfoVo.unikey==323) {
                if (Singleton<TeamMode>.Instance.MyTeamInfo != null && Singleton<TeamMode>.Instance.IsLeader()) {
                    if (Singleton<TeamMode>.Instance.MyTeamInfo.mapId == svo.id) {
                        return;
                    }
                    // The first time the flag is false it is only set and no map change is sent;
                    // later selections send ChangeMap.
                    if (!Singleton<CopyMode>.Instance.isChangeMap) {
                        Singleton<CopyMode>.Instance.isChangeMap = true;
                        return;
                    }
                    Singleton<TeamControl>.Instance.ChangeMap((uint)svo.id, (ushort)svo.lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
                }
            }

        }

    }
    /// <summary>
    /// An entry is playable only when the level requirement is met and isPassLast is true;
    /// otherwise the mask and its collider stay on and clicks show the locked message.
    /// </summary>
    public void SetInfo(int index, SysDailyActivityDungeonVo vo, bool isPassLast, PDungeonDailyInfo info = null) {
        Index = index;
        InfoVo = vo;
        if (info != null) {
            pdInfo = info;
        }
        else {
            pdInfo = null;
        }
        if (info == null) {
            MapID = 0;
            SetStar(0);
        }
        else {
            MapID = vo.map_id[index];

            SetStar(info.grade);
        }

        if (MeVo.instance.Level >= vo.need_lvl[index]) {
            openLvl.color = Color.white;
            openLvl.text = "[5e4641]已开启[-]";
            if (isPassLast) {
                mask.SetActive(false);
                mask.GetComponent<BoxCollider>().enabled = false;
                openLvl.text = "[5e4641]已开启[-]";
            }
            else {
                mask.SetActive(true);
                mask.GetComponent<BoxCollider>().enabled = true;
                // Index 0 has no earlier tier, so it keeps the open label even while masked.
                if (index != 0) {
                    openLvl.text = "[5e4641]通关[-][ee0001]" + LevelGroup[index - 1] + "[-][5e4641]模式开启[-]";
                }
            }

        }
        else {
            mask.SetActive(true);
            mask.GetComponent<BoxCollider>().enabled = true;
            openLvl.text = "[ee0001]" + Changelvl(vo.need_lvl[index]) + "[-][5e4641]开启[-]";
        }
    }

    /// <summary>
    /// Lights the first grade stars, e.g. grade 2 gives star02, star02, star01; a grade above 3
    /// lights all three.
    /// </summary>
    void SetStar(int grade) {
        for (int i = 0; i < Starlist.Count; i++) {
            UISprite Star = Starlist[i];
            if (i < grade) {
                Star.spriteName = "star02";
            }
            else {
                Star.spriteName = "star01";
            }
        }
    }
	public string Changelvl(int lvl){

		int ZhuanShu = 0; //转数
		int JiShu = 0; //级数
		
		// Above 100 the level is split by 100: 250 gives 2转50级, while an exact multiple like 300
		// reads as 2转100级. 80 gives 80级, and 0 gives an empty string.
		if (lvl != 0) {
			if (lvl > 100) {
				ZhuanShu = lvl / 100;
				JiShu = lvl % 100;
				if(JiShu!=0)
					return ZhuanShu.ToString () + "转" + JiShu.ToString () + "级";
				return (ZhuanShu-1).ToString()+"转100级";
			} else if(lvl<=100){
				return lvl.ToString () + "级";
			}
		}
		return string.Empty;
	}
}

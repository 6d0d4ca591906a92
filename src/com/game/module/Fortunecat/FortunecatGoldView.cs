/*
 * Runs the gold lucky-draw screen: the three draw buttons check the free, first-price and regular
 * draw counts on m_CurGoldRoulette and send draw requests through FortunecatControl. Results come
 * back through DataUpdated, where UPDATE_CODE_5 refreshes the whole screen and UPDATE_CODE_6
 * handles a draw result. A one-reward draw spins the arrow to the matching multiplier slot and
 * finishes in OnRotationEnd. Multi-reward draws open FortunecatRewardView, sometimes after a
 * three-second overlay effect. The isPlaying flag is the shared lock between request and result.
 * m_CurPool remembers the last pool value shown so the pool label can count toward each new value.
 */
using UnityEngine;
using com.game.manager;
using System.Collections;
using System.Collections.Generic;
using PCustomDataType;
using com.game.utils;
using com.game.module.test;
using Com.Game.Module.Manager;
using vp_timer = vp_Timer;
using com.game.module.effect;
using com.game.sound;
using com.game.module.SystemData;
using com.game.Public.Rules;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using co = com.game.module.test.CoroutineManager;
using com.game.module.core;
using com.game.Public.Tip;
using System;
using com.game.Public;
using com.game.module.Mall;

namespace com.game.module.Fortunecat
{
    /// <summary>
    /// The view is not destroyed on close (isDestroy is false), so fields such as m_CurPool,
    /// m_CurGoldRoulette and created table rows survive between openings.
    /// </summary>
    public class FortunecatGoldView : BaseView<FortunecatGoldView>
    {
        //滚动列表
        private UIScrollView scrollview;
        //表格
        private UITable table;
        //随机按钮
        private Button btnchoice;
        //规则按钮
        private Button btnrule;
        /// <summary>
        /// Single-draw button; UpdateConditions switches its labels between a free-draw text and a
        /// price with a currency icon.
        /// </summary>
        private Button btn_one;
        /// <summary>
        /// Multi-draw button; each press requests at most 10 draws, covering free, first-price and
        /// regular counts together.
        /// </summary>
        private Button btn_ten;
        //表格记录单个Item
        private UILabel tabledescitem;
        //大文本描述
        private UILabel texturedesc;
        //抽取倍数的文本
        private UILabel times;
        //上一期描述
        private UILabel lab_losttxt;
        //上一期描述
        private UILabel lab_losttxt2;
        //文本框描述默认PlaceHolder
        private UILabel lan_onetxt;
        //钻石数量
        private UILabel lab_onedesc;
        //又可以免费
        private UILabel lab_onedesc2;
        //免费的那个有效果的按钮
        private GameObject m_Onehhhd;
        //召唤阵纹理
        private UISprite arrow;
        /// <summary>
        /// Labels of the active slot children, in child order; UpdateTimeAndReward indexes it by
        /// reward index, so it needs at least as many entries as the reward list.
        /// </summary>
        private List<UILabel> m_ratelist;
        //界面倍率父物体
        private GameObject ratelistparent;
        //召唤阵纹理
        private UITexture texture1;
        //文本描述
        private UILabel choicedesc1;
        /// <summary>
        /// Shown neither on open nor after a spin; both places force desc1 on and desc2 off.
        /// </summary>
        private UILabel choicedesc2;
        /// <summary>
        /// Parent object under which CreateEffect places result effects.
        /// </summary>
        private GameObject m_effect;
        /// <summary>
        /// Handle of the running pool count coroutine, kept so CloseView can stop it.
        /// </summary>
        private CoroutineTask effectTask;
        //服务器发消息刷新界面数据结构体
        private PGoldRoulette m_CurGoldRoulette;
        /// <summary>
        /// Shows remaining draws over curMaxTimes, filled in UpdateConditions.
        /// </summary>
        private UILabel TimeValue;
        //上一次更新倒计时的时间戳
        private float lastUpdateDownCountTime = -1;
        /// <summary>
        /// The three pads are set by GetDownCountStr to "0" for single-digit parts and null
        /// otherwise, so concatenation adds nothing.
        /// </summary>
        private string hourPad;
        private string minutePad;
        private string secondPad;
        /// <summary>
        /// Background effect instance shown on m_bgpanel during the three-second pre-reward
        /// sequence; DestroyBackgroundEffect clears it.
        /// </summary>
        public GameObject _effectBackgroundGo;
        /// <summary>
        /// Written only by OnTypeChange, from the name of the toggled object.
        /// </summary>
        private byte type = 1;
        /// <summary>
        /// Pool value the label last counted toward; 0 makes UpdateConditions start the first
        /// count-up from zero.
        /// </summary>
        private uint m_CurPool;
        /// <summary>
        /// The single result effect currently shown; CreateEffect destroys the old one before
        /// making a new one.
        /// </summary>
        private GameObject m_effectobj;
        /// <summary>
        /// Overlay panel hidden in Init and shown only during the pre-reward effect; it also holds
        /// the toggle that turns that effect off.
        /// </summary>
        public GameObject m_bgpanel;
        //是否可以点击开始抽取按钮
        private bool isPlaying = false;
        //抽取条目个数
        private const int ITEM_NUM = 8;
        //抽取旋转圈数
        private const int TURN_ROTATION = 3240;
        
        /// <summary>
        /// Places the view on the middle UI layer.
        /// </summary>
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public override bool waiting { get { return true; } }
        public override int panelID
        {
            // Also passed to RulesView, so the rules shown belong to this panel ID.
            get { return 327; }
        }
        /// <summary>
        /// Always returns true.
        /// </summary>
        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }
        /// <summary>
        /// Looks up all widgets by fixed child paths and attaches the click handlers; a changed
        /// prefab path makes the matching lookup fail here.
        /// </summary>
        protected override void Init()
        {
            m_bgpanel = FindChild("bgpanel");
            choicedesc1 = FindInChild<UILabel>("choujiang/btn_choice/desc1");
            choicedesc2 = FindInChild<UILabel>("choujiang/btn_choice/desc2");

            m_ratelist = new List<UILabel>();
            //滚动列表
            scrollview = FindInChild<UIScrollView>("record/ScrollView");
            //表格
            table = FindInChild<UITable>("record/ScrollView/Table");

            //重新定位列表
            table.onReposition += scrollview.ResetPosition;

            // Template row named "0"; because UpdateLog looks rows up by index name, this template
            // is reused as the first log row.
            tabledescitem = FindInChild<UILabel>("record/ScrollView/Table/0");
            tabledescitem.text = "";

            texture1 = FindInChild<UITexture>("bg/Texture1");
            texturedesc = FindInChild<UILabel>("bg/Label");

            lab_losttxt = FindInChild<UILabel>("bg/lab_txt");
            lab_losttxt2 = FindInChild<UILabel>("bg/lab_txt2");

            m_effect = FindChild("bg/effect");
            // Hidden until a multi-reward result with animation enabled shows it.
            m_bgpanel.SetActive(false);
            btn_one = FindInChild<Button>("choujiang/btn_one");
            // Shows the total remaining draw count, written in UpdateConditions.
            lan_onetxt = btn_one.FindInChild<UILabel>("lab_txt");
            lab_onedesc = btn_one.FindInChild<UILabel>("lab_desc");
            lab_onedesc2 = btn_one.FindInChild<UILabel>("label");

            m_Onehhhd = btn_one.FindChild("hhhd");
            btn_ten = FindInChild<Button>("choujiang/btn_ten");


            btnchoice = FindInChild<Button>("choujiang/btn_choice");
            // Draw types are tried in order free, first-price, regular. The free branch locks and
            // sends at once with the id of m_LuckyGoldLoglist[0]. The paid branches lock only
            // inside OnDivine, after the player confirms.
            btn_one.onClick = (GameObject c) =>
            {
                //客户端验证次数
                if (isPlaying) return;

                // Reads m_CurGoldRoulette, so a click before HandleAfterOpenView or a code-5
                // update has set it has no data to check.
                if (m_CurGoldRoulette.freeTimes > 0)
                {
                    //把抽取开关关掉
                    isPlaying = true;
                    Singleton<FortunecatControl>.Instance.Send_79_6(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].id, 1);
                }
                else if (m_CurGoldRoulette.firstTimes > 0)
                {
                    // Price and currency name come from the first-price fields; the regular branch
                    // below uses price and moneyType instead.
                    string confirmMsg = string.Format("亲，本次抽奖需要消耗{0}{1}，是否抽奖？", m_CurGoldRoulette.firstPrice, StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)m_CurGoldRoulette.firstMoneyType));
                    ConfirmMgr.Instance.ShowCommonAlert2(confirmMsg, "GoldView" + m_CurGoldRoulette.id + m_CurGoldRoulette.firstMoneyType, () =>
                    {
                        OnDivine();
                    });
                }
                else if (m_CurGoldRoulette.times > 0)
                {
                    string confirmMsg = string.Format("亲，本次抽奖需要消耗{0}{1}，是否抽奖？", m_CurGoldRoulette.price, StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)m_CurGoldRoulette.moneyType));
                    ConfirmMgr.Instance.ShowCommonAlert2(confirmMsg, "GoldView" + m_CurGoldRoulette.id + m_CurGoldRoulette.moneyType, () =>
                    {
                        OnDivine();
                    });
                }
                else
                {
                    // No draws left: confirming closes every view and goes to the payment page
                    // when IsXinMa_GB is true, otherwise to the mall.
                    ConfirmMgr.Instance.ShowCommonAlert("你的金币招财的次数已经用完，提升VIP可以增加次数哦", "OK_CANCEL", () =>
                    {
                        ViewManager.CloseAllView();
                        if (GameConst.IsXinMa_GB())
                        {
                            Singleton<PayView>.Instance.GoToPay(Singleton<MallMode>.Instance.tempPrice, Singleton<MallMode>.Instance.tempPrice, Singleton<MallMode>.Instance.tempPrice.ToString(), Singleton<MallMode>.Instance.tempProductName, false);
                        }
                        else
                        {
                            Singleton<MallMainView>.Instance.OpenView();
                        }

                    }, "充值", null, "");
                }
            };
            // Counts all three draw kinds, caps the total at 10, then splits the paid part between
            // first-price and regular draws. Free draws are used first, then first-price, then
            // regular. For example free 2, first 3, regular 20 gives a total of 10, which becomes
            // 8 paid: 3 first-price and 5 regular.
            btn_ten.onClick = (GameObject c) =>
            {
                //客户端验证次数
                if (isPlaying) return;
                int allTimes = m_CurGoldRoulette.freeTimes + m_CurGoldRoulette.firstTimes + m_CurGoldRoulette.times;
                // Caps the request at 10, matching the limit stated at the end of the confirm
                // text.
                allTimes = allTimes >= 10 ? 10 : allTimes;
                //按了招财之后把次数赋给方法体外面
                int drawCount = allTimes;
                // Unlike the single-draw handler, this alert always opens the mall and has no
                // payment-page branch.
                if (allTimes <= 0)
                {
                    ConfirmMgr.Instance.ShowCommonAlert("你的金币招财的次数已经用完，提升VIP可以增加次数哦", "OK_CANCEL", () =>
                    {
                        ViewManager.CloseAllView();
                        Singleton<MallMainView>.Instance.OpenView();

                    }, "充值", null, "");
                }
                else
                {
                    //绑钻消耗的次数
                    int firstTimesCost = 0;
                    //钻石消耗的次数
                    int normalTimsCost = 0;

                    //先减免费次数
                    if (allTimes > m_CurGoldRoulette.freeTimes)
                        allTimes = allTimes - m_CurGoldRoulette.freeTimes;
                    else
                        allTimes = 0;

                    //次数不够绑钻扣,全部钻石扣
                    if (allTimes < m_CurGoldRoulette.firstTimes)
                    {
                        // Fewer paid draws than first-price ones left: all paid draws go
                        // first-price. With first 12 and 10 paid this gives 10 first-price and 0
                        // regular.
                        firstTimesCost = allTimes;
                    }
                    else
                    {
                        // Otherwise first-price draws are used up and the rest are regular. With 5
                        // paid and first 5 the test above is false, which gives 5 first-price and
                        // 0 regular.
                        allTimes = allTimes - m_CurGoldRoulette.firstTimes;
                        firstTimesCost = m_CurGoldRoulette.firstTimes;//更新绑钻扣去次数
                        normalTimsCost = allTimes;//更新钻石数的扣去数
                    }

                    //显示
                    string confirmMsg = "亲，您当前[2251FF]";
                    // Records whether a segment has been written yet, so a comma goes only between
                    // segments and never before the first one.
                    bool flag = false;
                    if (m_CurGoldRoulette.freeTimes > 0)
                    {
                        flag = true;
                        // Shows the full free count, which can exceed what is drawn when freeTimes
                        // is more than 10.
                        confirmMsg += string.Format("免费招财{0}次", m_CurGoldRoulette.freeTimes);
                    }
                    if (flag && firstTimesCost > 0) confirmMsg += "，";

                    if (firstTimesCost > 0)
                    {
                        flag = true;
                        confirmMsg += string.Format("绑钻招财{0}次", firstTimesCost);
                    }
                    if (flag && normalTimsCost > 0) confirmMsg += "，";

                    if (normalTimsCost > 0)
                    {
                        flag = true;
                        confirmMsg += string.Format("钻石招财{0}次", normalTimsCost);
                    }
                    // The cost part opens only when some draw segment was written.
                    if (flag) confirmMsg += "[-]，总共需要消耗[2251FF]";

                    // Reset so the cost part uses its own comma logic.
                    flag = false;
                    if (firstTimesCost > 0)
                    {
                        flag = true;
                        // Total first-price cost, for example 3 draws at firstPrice 20 gives 60.
                        confirmMsg += string.Format("{0}{1}", firstTimesCost * m_CurGoldRoulette.firstPrice, StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)m_CurGoldRoulette.firstMoneyType));
                    }
                    if (flag && normalTimsCost > 0) confirmMsg += "，";

                    if (normalTimsCost > 0)
                    {
                        confirmMsg += string.Format("{0}{1}", normalTimsCost * m_CurGoldRoulette.price, StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)m_CurGoldRoulette.moneyType));
                    }
                    // Always ends with the one-key limit note.
                    confirmMsg += "[-]，是否抽奖？\n[ee0001]（一键招财每次最多可招财10次）[-]";

                    // A draw that is free only skips the confirm and sends at once.
                    if (firstTimesCost > 0 || normalTimsCost > 0)
                    {
                        ConfirmMgr.Instance.ShowCommonAlert2(confirmMsg, "GoldView100" + m_CurGoldRoulette.id, () =>
                        {
                            //把抽取开关关掉
                            isPlaying = true;
                            // Locks on confirm; OnDivine also sets the lock, and the byte cast is
                            // within range because drawCount is at most 10.
                            OnDivine((byte)drawCount);
                        }, "", null, "");
                    }
                    else
                    {
                        //把抽取开关关掉
                        isPlaying = true;
                        OnDivine((byte)drawCount);
                    }
                }
            };
            // Same priority and requests as the single-draw button.
            btnchoice.onClick = (GameObject c) =>
            {
                //客户端验证次数
                if (isPlaying) return;
                if (m_CurGoldRoulette.freeTimes > 0)
                {
                    //把抽取开关关掉
                    isPlaying = true;
                    Singleton<FortunecatControl>.Instance.Send_79_6(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].id, 1);
                }
                else if (m_CurGoldRoulette.firstTimes > 0)
                {
                    string confirmMsg = string.Format("亲，本次抽奖需要消耗{0}{1}，是否抽奖？", m_CurGoldRoulette.firstPrice, StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)m_CurGoldRoulette.firstMoneyType));
                    ConfirmMgr.Instance.ShowCommonAlert2(confirmMsg, "GoldView" + m_CurGoldRoulette.id + m_CurGoldRoulette.firstMoneyType, () =>
                    {
                        OnDivine();
                    });
                }
                else if (m_CurGoldRoulette.times > 0)
                {
                    string confirmMsg = string.Format("亲，本次抽奖需要消耗{0}{1}，是否抽奖？", m_CurGoldRoulette.price, StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)m_CurGoldRoulette.moneyType));
                    ConfirmMgr.Instance.ShowCommonAlert2(confirmMsg, "GoldView" + m_CurGoldRoulette.id + m_CurGoldRoulette.moneyType, () =>
                    {
                        OnDivine();
                    });
                }
                else
                {
                    ConfirmMgr.Instance.ShowCommonAlert("你的金币招财的次数已经用完，提升VIP可以增加次数哦", "OK_CANCEL", () =>
                    {
                        ViewManager.CloseAllView();
                        if (GameConst.IsXinMa_GB())
                        {
                            Singleton<PayView>.Instance.GoToPay(Singleton<MallMode>.Instance.tempPrice, Singleton<MallMode>.Instance.tempPrice, Singleton<MallMode>.Instance.tempPrice.ToString(), Singleton<MallMode>.Instance.tempProductName, false);
                        }
                        else
                        {
                            Singleton<MallMainView>.Instance.OpenView();
                        }
                    }, "充值", null, "");
                }
            };
            // Pointer sprite turned by TurnToIndex to show the hit slot.
            arrow = FindInChild<UISprite>("choujiang/bg/bgTexture/arrow");
            times = FindInChild<UILabel>("choujiang/times");
            times.text = "";

            ratelistparent = FindChild("choujiang/items");

            //弹出规则内容
            btnrule = FindInChild<Button>("showDescViewBtn");
            // Opens the rules window for this view's panelID.
            btnrule.onClick = (GameObject r) =>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };

#region 4个数据
            {
                // Walks the slot children in order. Inactive children are skipped, so m_ratelist
                // holds only active ones, while the background switch uses the raw child index.
                UILabel rateLabel;
                UISprite background;
                for (int i = 0; i < ratelistparent.transform.childCount; i++)
                {
                    rateLabel = ratelistparent.transform.GetChild(i).gameObject.FindInChild<UILabel>("desc");
                    if (ratelistparent.transform.GetChild(i).gameObject.activeSelf)
                    {

                        background = ratelistparent.transform.GetChild(i).gameObject.FindInChild<UISprite>("background");
                        // Background sprites come from the CommonIcon atlas.
                        background.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                        // Slots share backgrounds in pairs: 0-1, 2-3, 4-5, 6-7. Indexes above 7
                        // keep their prefab sprite.
                        switch (i)
                        {
                            case 0: case 1:
                                background.spriteName = "900105";
                                break;
                            case 2: case 3:
                                background.spriteName = "900106";
                                break;
                            case 4: case 5:
                                background.spriteName = "900107";
                                break;
                            case 6: case 7:
                                background.spriteName = "900108";
                                break;
                        }
                        m_ratelist.Add(rateLabel);
                    }
                }
            }
            TimeValue = FindInChild<UILabel>("choujiang/Times/Value");
#endregion
        }

        /// <summary>
        /// Sends a draw of n (default 1) for m_CurGoldRoulette.id and locks the buttons until a
        /// result handler clears isPlaying.
        /// </summary>
        void OnDivine(byte n = 1)
        {
            isPlaying = true;
            Singleton<FortunecatControl>.Instance.Send_79_6(m_CurGoldRoulette.id, n);
        }

        /// <summary>
        /// 打开入口
        /// </summary>
        public void OpenView()
        {
            // Clears the lock first, so a draw left pending when the view closed does not block it
            // on reopening.
            isPlaying = false;
            base.OpenView();
            Singleton<FortunecatControl>.Instance.GiftLuckyGoldInfoMsg();
        }

        public override void CloseView()
        {
            // Stops the pool count coroutine so it does not keep writing to the label after close.
            if (effectTask != null)
            {
                CoroutineManager.StopCoroutine(effectTask);
            }
            DestroyEffect();
            base.CloseView();
        }

        /// <summary>
        /// Copies the first roulette entry only when the list has data. Otherwise the previous
        /// m_CurGoldRoulette stays, since the view is kept between openings. The update calls below
        /// still read index 0 of the list.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            //初始化数据
            //避免发生了一个页面聊天数据另一个页面不一致的问题
            if(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist!=null&&Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist.Count>0)
            {
                m_CurGoldRoulette = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0];
            }
            NGUITools.SetActive(choicedesc1, true);
            NGUITools.SetActive(choicedesc2, false);

            UpdateTimeAndReward();
            UpdateConditions();
            UpdateLog();
        }

        /// <summary>
        /// Subscribes to model updates while registered; CancelUpdateHandler removes the same
        /// handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<FortunecatMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<FortunecatMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// 服务器发返回消息时做出的反应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        public override void DataUpdated(object sender, int code)
        {

            // Ignores updates from any sender other than the FortunecatMode singleton.
            if (sender == Singleton<FortunecatMode>.Instance)
            {
                // Full refresh: new roulette state, multipliers, costs and log.
                if (code == Singleton<FortunecatMode>.Instance.UPDATE_CODE_5)
                {
                    //刷新本界面数据用
                    m_CurGoldRoulette = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0];
                    //文本指示训话界面改变
                    UpdateTimeAndReward();
                    //更新抽奖消耗和抽奖次数
                    UpdateConditions();
                    //更新记录
                    UpdateLog();
                }
                else if (code == Singleton<FortunecatMode>.Instance.UPDATE_CODE_6)
                {
                    // Draw result: counts and prices are refreshed first, whichever display path
                    // follows.
                    UpdateTimeAndReward();
                    UpdateConditions();

                    // More than one reward, or the reward view already open, skips the spin. The
                    // log refreshes now and the lock is released at once.
                    if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward.Count > 1 || Singleton<FortunecatRewardView>.Instance.IsOpened)
                    {
                        UpdateLog();

                        //抽奖的开关不受任何界面开闭情况影响
                        isPlaying = false;

                        // The overlay and effect play only when the reward view is closed and
                        // IsPlayAnimation is set; otherwise rewards open directly.
                        if (!Singleton<FortunecatRewardView>.Instance.IsOpened && Singleton<FortunecatMode>.Instance.IsPlayAnimation)
                        {
                            //提高层级
                            m_bgpanel.GetComponent<UIPanel>().depth = scrollview.gameObject.GetComponent<UIPanel>().depth + 10;
                            m_bgpanel.SetActive(true);
                            // Loads the background effect asynchronously; Bgasset runs only when
                            // the load returns an object.
                            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("50006"), (obj) =>
                            {
                                if (obj != null)
                                {
                                    _effectBackgroundGo = GameObject.Instantiate(obj);
                                    Bgasset();
                                }
                            }, null, true, true, false, false, true);
                            // After 3 seconds the toggle state is stored, the overlay closes and
                            // rewards open. A checked toggle sets IsPlayAnimation false, so later
                            // draws skip this sequence.
                            vp_Timer.In(3, () =>
                            {
                                //开关状态设置
                                Singleton<FortunecatMode>.Instance.IsPlayAnimation = !NGUITools.FindInChild<UIToggle>(m_bgpanel, "notTips/ckb_danxuan_gou").value;
                                DestroyBackgroundEffect();
                                m_bgpanel.SetActive(false);
                                //金光闪闪的效果背景，抖动3秒之后就可以开启
                                Singleton<FortunecatRewardView>.Instance.OpenView(Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward);

                            });
                        }
                        else
                        {
                            Singleton<FortunecatRewardView>.Instance.OpenView(Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward);
                        }
                    }
                    else
                    {
                        //只有一条物品的时候默认执行动画
                        int hitIndex = 0;
                        // The spin target is the slot whose multiplier equals the result. If none
                        // matches, hitIndex stays 0 and the pointer lands on slot 0.
                        for (int i = 0; i < Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward.Count; i++)
                        {
                            // Multiplier values are compared exactly, in the same scaled units
                            // shown as val divided by 10000 elsewhere.
                            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.multi == Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward[i].val)
                            {
                                hitIndex = i;
                                break;
                            }
                        }
                        // The lock stays set until OnRotationEnd releases it after the spin.
                        TurnToIndex(hitIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the winners log and starts a pool count animation when the pool changed.
        /// </summary>
        void UpdateLog()
        {
            if (m_CurPool != m_CurGoldRoulette.pool)
            {
                // The difference is computed as long, so a pool that shrank gives a negative step.
                // For example going from 500 to 200 gives -300 rather than a wrapped unsigned
                // value.
                effectTask = CoroutineManager.StartCoroutine(bonous_poolEffect(m_CurPool, (long)m_CurGoldRoulette.pool - m_CurPool),true);
                m_CurPool = m_CurGoldRoulette.pool;
            }
            //获奖纪录
            int n = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].logList.Count - 1;
             // Row i shows entry n-i, so row "0" holds the last entry of logList and older entries
             // follow below.
             for (int i = 0; i < Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].logList.Count; i++)
            {
                var logInfo = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].logList[n - i];
                var row = NGUITools.FindChild(table.gameObject, i.ToString());
                // Missing rows are cloned from the template and named by index, so later calls
                // find and reuse them.
                if (row == null)
                {
                    row = NGUITools.AddChild(table.gameObject, tabledescitem.gameObject);
                    row.name = i.ToString();
                }
               
                string userName = "[4958c5]" + logInfo.roleName + "[-]";
                string cost = "[f96900]" + logInfo.goodsId + "钻石[-]";
                // Multiplier is stored scaled by 10000; for example 15000 shows as 1.5.
                string multiText = "[f96900]" + (float)logInfo.multi / 10000 + "[-]";
                // Item name comes from SysItemVo data for goodsId, with the count in front.
                string get = "[f96900]" + logInfo.num + BaseDataMgr.instance.GetDataById<SysItemVo>(logInfo.goodsId).name + "[-]";
                row.GetComponent<UILabel>().text = ColorConst.Color9Text(string.Format("恭喜{0}获得{2}倍赐福，总计{3}", userName, cost, multiText, get));
            }
            // Repositioning also triggers the scroll view reset attached to onReposition in Init.
            table.Reposition();
           scrollview.SetDragAmount(0, 1, false);
        }

        /// <summary>
        /// Writes each slot's multiplier label from the reward values; for example val 20000 shows
        /// as "2倍".
        /// </summary>
        void UpdateTimeAndReward()
        {
            //倍率
            for (int i = 0; i < Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward.Count; i++)
            {
                m_ratelist[i].text = (float)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward[i].val / 10000 + "倍";
            }
        }

        public override void Update()
        {
        }

        /// <summary>
        /// 活动倒计时文本
        /// </summary>
        /// <returns></returns>
        public string GetDownCountStr()
        {
            // Returns an empty string when there is no activity data.
            if (Singleton<FortunecatMode>.Instance.pLuckyVo == null)
                return string.Empty;

            DateTime Now = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            DateTime dt = TimeUtil.GetTime(Singleton<FortunecatMode>.Instance.pLuckyVo.endTime);
            TimeSpan inv = dt - Now;
            // Ends at or after endTime and returns the finished text before any padding is built.
            if (ServerTime.Instance.Timestamp >= Singleton<FortunecatMode>.Instance.pLuckyVo.endTime) return "活动已结束";

            hourPad = null;
            minutePad = null;
            secondPad = null;
            // Hours use TotalHours, so days fold into hours: 1 day 2 h 5 min 7 s gives
            // "26时05分07秒", and 3 hours gives "03时...".
            if ((int)inv.TotalHours <= 9)
            {
                hourPad = "0";
            }
            if (inv.Minutes <= 9)
            {
                minutePad = "0";
            }
            if (inv.Seconds <= 9)
            {
                secondPad = "0";
            }
            return hourPad + (int)inv.TotalHours + "时" + minutePad + inv.Minutes + "分" + secondPad + inv.Seconds + "秒";
        }

        /// <summary>
        /// Turns the arrow to a slot with 5 seconds of ease-out. Each of the 8 slots spans 45
        /// degrees (integer 360/8). TURN_ROTATION adds 9 full turns (3240/360). Index 3 gives rotZ
        /// 135 and a target z of -(3240+135)-2.5 = -3377.5.
        /// </summary>
        void TurnToIndex(int index)
        {
            //每个扇形偏差角度
            float per = 360 / ITEM_NUM;
            //当次旋转的目标角度偏移量
            float rotZ = per * index;
            //设置转盘旋转角度
            Vector3 rot = new Vector3(0, 0, -(TURN_ROTATION + rotZ) - 2.5f);

            Hashtable ht = new Hashtable();
            ht.Add("time", 5f);
            ht.Add("rotation", rot);
            //达到目标角度后事件回调
            ht.Add("oncomplete", (Action)OnRotationEnd);
            ht.Add("easeType", iTween.EaseType.easeOutCubic);
            // Rotates the arrow object itself, not the slot ring.
            iTween.RotateTo(arrow.gameObject, ht);
        }

        //turntable滚动完毕后，进行的操作
        void OnRotationEnd()
        {
            // Refreshes the log only after the spin, so the winners list does not show the result
            // before the pointer stops.
            UpdateLog();
            // The effect depends on whether the result contains any grand reward.
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.grandReward.Count > 0)
            {
                CreateEffect("30014");

            }
            else
            {
                CreateEffect("30086");                
            }
            // Only one-reward results add the item alert here and clear the lock; multi-reward
            // results were already handled in DataUpdated.
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward.Count == 1)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward[0].id, Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward[0].count, 0);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                //抽奖结束开关
                isPlaying = false;

                NGUITools.SetActive(choicedesc1, true);
                NGUITools.SetActive(choicedesc2, false);
            }
        }
        /// <summary>
        ///开启遮罩，暂时关闭了抽奖按钮
        /// </summary>
        private void Bgasset()
        {
            _effectBackgroundGo.transform.parent = m_bgpanel.transform;
            _effectBackgroundGo.transform.localScale = new Vector3(250, 250, 250);
            SoundMgr.Instance.PlaySpeakAudio("12004", 0, false, false);
            NGUITools.SetLayer(_effectBackgroundGo, LayerMask.NameToLayer("TopUI"));
        }
        public void DestroyBackgroundEffect()
        {
            // Safe to call when no effect exists; the field is cleared so a second call does
            // nothing.
            if (_effectBackgroundGo != null)
            {
                Destroy(_effectBackgroundGo);
                _effectBackgroundGo = null;
            }
        }

        private void OnTypeChange(bool state)
        {
            // The toggled object's name must parse as a byte, 0 to 255, or byte.Parse throws.
            if (state) type = byte.Parse(UIToggle.current.gameObject.name);
        }













        /// <summary>
        /// 愿望池数值滚动效果
        /// </summary>
        /// <param name="lastValue">上一次的数值</param>
        /// <param name="addSumValue">增加的数值</param>
        /// <returns></returns>
        IEnumerator bonous_poolEffect(long lastValue, long addSumValue)
        {
            // Count-up over 30 frames. stepValue uses integer division, so from 0 to 100 the label
            // shows 3, 6, and so on up to 87. The last step writes the exact pool value to absorb
            // the remainder.
            uint stepCount = 30;
            long stepValue = addSumValue / stepCount;            

            for (int i = 1; i <= stepCount; i += 1)
            {
                lastValue += stepValue;
               // Yields one frame before each label write, so the first visible value already
               // includes one step.
               yield return null;
                texturedesc.text = lastValue.ToString();
                if(i == stepCount)
                {
                    texturedesc.text = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].pool.ToString();
                }
            }
            
        }

        /// <summary>
        /// 这里是一键抽取，返回剩余几次
        /// </summary>
        /// <returns></returns>
        private uint GetTime()
        {
            // Returns the count of the first non-empty kind in order free, first-price, regular,
            // or 0 when all are empty.
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes > 0) { return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes; }
            else if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes > 0) { return (uint)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes; }
            else if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times > 0) return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times;
            else return 0;
        }
        /// <summary>
        /// 这里是招财，返回剩余几次
        /// </summary>
        /// <returns></returns>
        private uint GetCountTime()
        {
            // Sum of all three remaining counts, the same total shown as "剩余N次" on the single-draw
            // button.
            return (uint)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes +
                   (uint)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes +
                   Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times;
        }
        /// <summary>
        /// Updates costs, button states, the last winner line and the remaining counter. On the
        /// first call, with m_CurPool at 0, it also starts the pool count-up from zero.
        /// </summary>
        void UpdateConditions()
        {
            if (m_CurPool == 0)
            {
                effectTask = CoroutineManager.StartCoroutine(bonous_poolEffect(m_CurPool, m_CurGoldRoulette.pool-m_CurPool), true);
                m_CurPool = m_CurGoldRoulette.pool;
            }

            //一键摇  文字初始化
            btn_ten.FindInChild<UILabel>("desc1").text = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].price.ToString();
            // Price and icon are filled in, but both desc children are hidden right after, so the
            // one-key button shows only its label.
            btn_ten.FindInChild<UISprite>("desc1/Sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].moneyType);
            btn_ten.FindChild("desc2").SetActive(false);
            btn_ten.FindChild("desc1").SetActive(false);



            //现在的次数
            btn_ten.FindInChild<UILabel>("label").text = string.Format("一键招财");

            // Total of all remaining draw kinds, the same figure GetCountTime returns.
            lan_onetxt.text = string.Format("剩余{0}次",GetCountTime());
            //招财

            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes > 0)
            {
                // Free draws show the highlight object and the free text, and hide the price
                // label.
                m_Onehhhd.SetActive(true);
                lab_onedesc2.text = "免费招财";
                NGUITools.SetActive(lab_onedesc2, true);
                lab_onedesc.gameObject.SetActive(false);
            }
            else if(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes> 0)
            {
                NGUITools.SetActive(lab_onedesc2, false);
                m_Onehhhd.SetActive(false);
                lab_onedesc.gameObject.SetActive(true);
                // The first-price branch shows firstPrice with the first-price currency icon.
                lab_onedesc.text = string.Format("{0}", m_CurGoldRoulette.firstPrice);
                lab_onedesc.FindInChild<UISprite>("sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstMoneyType);
                NGUITools.FindChild(lab_onedesc.gameObject,"sprite").SetActive(true);
            }            
            else if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times > 0)
            {
                NGUITools.SetActive(lab_onedesc2, false);
                m_Onehhhd.SetActive(false);
                lab_onedesc.gameObject.SetActive(true);
                // The regular branch shows price with the regular currency icon.
                lab_onedesc.text = string.Format("{0}", m_CurGoldRoulette.price);
                lab_onedesc.FindInChild<UISprite>("sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].moneyType);
                NGUITools.FindChild(lab_onedesc.gameObject, "sprite").SetActive(true);
            }
            else
            {
                // With nothing left, the button shows the plain text and no price or highlight.
                lab_onedesc2.text = "招财";
                NGUITools.SetActive(lab_onedesc2, true);
                lab_onedesc.gameObject.SetActive(false);
                m_Onehhhd.SetActive(false);
               
                lab_onedesc.gameObject.SetActive(false);
            }


            // The last winner text and counter are set only when roulette data exists.
            if (m_CurGoldRoulette != null)
            {
                // An empty lastWinner list shows the second placeholder label and clears the
                // winner text.
                if (m_CurGoldRoulette.lastWinner.Count <= 0)
                {
                    NGUITools.SetActive(lab_losttxt2, true);
                    lab_losttxt.text ="";
                }
                else
                {
                    NGUITools.SetActive(lab_losttxt2, false);
                    lab_losttxt.text = string.Format("[4958c5]{0}[-][5E4641]获得上期愿望池奖励，合计[-][f96900]{1}[-][5E4641]金币[-]", m_CurGoldRoulette.lastWinner[0].roleName, m_CurGoldRoulette.lastWinner[0].num);
                }
                //剩余招财次数
                TimeValue.text = (m_CurGoldRoulette.firstTimes+ m_CurGoldRoulette.freeTimes+ m_CurGoldRoulette.times).ToString() +"/" +m_CurGoldRoulette.curMaxTimes;
            }
        }

        /// <summary>
        /// Loads a result effect by id and attaches it under m_effect, scaled by 100.
        /// </summary>
        void CreateEffect(string id)
        {
            string url = UrlUtils.GetUIEffectUrl(id);
            AssetManager.Instance.LoadAsset<GameObject>(url, go =>
            {
                // Clears the previous effect in the callback, before the closed check, so a late
                // load after close still leaves nothing behind.
                DestroyEffect();
                if (!IsOpened)
                {
                    return;
                }
                m_effectobj = GameObject.Instantiate(go);
                // The new instance goes through CommonEffectControler before it is parented and
                // shown.
                CommonEffectControler.DoGameObject(m_effectobj, url);                          
                m_effectobj.transform.parent = m_effect.transform;               
                m_effectobj.transform.localPosition = Vector3.zero;
                m_effectobj.transform.localScale = new Vector3(100, 100, 100);
                m_effectobj.transform.localRotation = Quaternion.identity;
                m_effectobj.SetActive(true);
                // Reapplies the object's own layer to all its children.
                NGUITools.SetLayer(m_effectobj, m_effectobj.layer);

            }, null, true, true, false, false, true);
        }

        // 销毁特效
        void DestroyEffect()
        {
            // Safe to call repeatedly; the field is always left null.
            if (m_effectobj != null)
            {
                Destroy(m_effectobj);
            }
            m_effectobj = null;
        }
    }
}

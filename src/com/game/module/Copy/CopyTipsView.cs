/*
 * Shows a three-stage timed tips panel during a dungeon map, where each stage tells the player the
 * current reward tier and how long until it drops. When the view opens, it takes the remaining
 * time from MapMode.EndTimestamp minus the server timestamp, reads stage thresholds from the map's
 * evaluation string and picks a map type. It then plays the entry tween for the starting stage.
 * Update runs about once per second and sends work to a per-type routine; for timed maps it works
 * out elapsed seconds, moves to stage 2 or 3 as thresholds pass, and rewrites the stage label.
 * Gold maps advance on a counter pushed by DailyDungeonMode instead. The view closes once the
 * remaining time reaches zero.
 */
namespace Com.Game.Module.Copy
{
    using Assets.Scripts.com.game.module.DungeonEnter;
    using com.game;
    using com.game.module.map;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.utils;
    using System.Runtime.InteropServices;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class CopyTipsView : BaseView<CopyTipsView>
    {
        /// <summary>
        /// Stage roots; each one carries its own Label child, TweenAlpha and TweenPosition, all
        /// looked up in Init.
        /// </summary>
        private GameObject one;
        private GameObject two;
        private GameObject three;
        private UILabel oneLabel;
        private UILabel twoLabel;
        private UILabel threeLabel;
        /// <summary>
        /// Seconds remaining until MapMode.EndTimestamp; recomputed on open, on end-time updates
        /// and by UpdateStage.
        /// </summary>
        public float time;
        /// <summary>
        /// Active stage, 1 to 3; set to 0 on close so the label-writing checks in the Update
        /// routines skip.
        /// </summary>
        private int currentIndex = 1;
        private TweenAlpha oneAlpha;
        private TweenAlpha twoAlpha;
        private TweenAlpha threeAlpha;
        /// <summary>
        /// The previous stage's alpha tween, saved so HideEventCopyTipsView can deactivate that
        /// stage 0.5 s after its fade starts.
        /// </summary>
        private TweenAlpha CurrentAlpha;
        private TweenPosition onePos;
        private TweenPosition twoPos;
        private TweenPosition threePos;
        private GameObject preGo;
        private GameObject currentGo;
        private UILabel currentLabel;
        /// <summary>
        /// Gates label rewrites; set true when the delayed reveal fires, so countdown text only
        /// appears after the stage's intro.
        /// </summary>
        private bool isShowtime;
        private float nextTime;
        /// <summary>
        /// Elapsed-second thresholds parsed from the map evaluation: index 0 ends stage 1 and index
        /// 1 ends stage 2. Assigned only when evaluation is present.
        /// </summary>
        private int[] timeList;
        /// <summary>
        /// Remaining seconds captured at open, used as the baseline for elapsed time (mapTime -
        /// time).
        /// </summary>
        public int mapTime;
        private mapTYpe currentMapType = mapTYpe.fuben;
        /// <summary>
        /// One-shot guards so each stage transition tween plays once per opening; reset in
        /// HandleAfterOpenView.
        /// </summary>
        private bool isShowTweenNew2 = true;
        private bool isShowTweenNew3 = true;
        private string minstr = string.Empty;
        private string secstr = string.Empty;
        private string str = string.Empty;
        private int min;
        private int sec;
        private DailyDungeonProcessVo dailyVo;

        /// <summary>
        /// Removes exactly the two handlers added in RegisterUpdateHandler.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdates;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only code 1 from DailyDungeonMode is taken; `as` leaves dailyVo null if the param is
            // not a DailyDungeonProcessVo, which UpdateGold treats as stage 1.
            if (sender == Singleton<DailyDungeonMode>.Instance && code == 1)
            {
                dailyVo = param as DailyDungeonProcessVo;
            }
        }

        private void DataUpdates(object sender, int code)
        {
            // A new end time resets both remaining time and the elapsed baseline, and reactivates
            // the panel, which HandleAfterOpenView hides when time was already up.
            if (code == MapMode.UPDATE_END_TIME)
            {
                time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
                mapTime = (int)time;
                gameObject.SetActive(true);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Fixed panel depth so the tips draw above other middle-layer panels.
            gameObject.GetComponent<UIPanel>().depth = 1000;
            mapTime = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            // The panel is hidden rather than closed; a later UPDATE_END_TIME event can show it
            // again.
            if (time <= 0f)
            {
                gameObject.SetActive(false);
            }
            // Clears state from a previous opening so HideEventCopyTipsView and the stage checks
            // start fresh.
            CurrentAlpha = null;
            currentGo = null;
            currentLabel = null;
            isShowTweenNew2 = true;
            isShowTweenNew3 = true;
            one.SetActive(false);
            two.SetActive(false);
            three.SetActive(false);
            oneAlpha.PlayReverse();
            twoAlpha.PlayReverse();
            threeAlpha.PlayReverse();
            if (MapParser.Instance.MapVo.evaluation != null)
            {
                timeList = StringUtils.GetStringToInt(MapParser.Instance.MapVo.evaluation);
            }
            // Checks run in priority order: exp, gold, material, team, then the default dungeon
            // type. A map flagged as several types takes the first match.
            if (MapParser.Instance.IsExpCopy)
            {
                currentMapType = mapTYpe.exp;
                ShowExpTween();
            }
            else if (MapParser.Instance.IsGoldCopy)
            {
                currentMapType = mapTYpe.gold;
                ShowGoldTween();
            }
            else if (MapParser.Instance.IsMaterialCopy)
            {
                currentMapType = mapTYpe.Material;
                ShowTween();
            }
            else if (MapParser.Instance.isTeamCopy)
            {
                currentMapType = mapTYpe.team;
                ShowTween();
            }
            else
            {
                currentMapType = mapTYpe.fuben;
                ShowTween();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Zeroing currentIndex stops further label writes, and cancelling both timers keeps
            // delayed callbacks from touching the stages after close.
            currentIndex = 0;
            one.SetActive(false);
            two.SetActive(false);
            three.SetActive(false);
            vp_Timer.CancelAll("ShowEventCopyTipsView");
            vp_Timer.CancelAll("HideEventCopyTipsView");
        }

        private void HideEventCopyTipsView()
        {
            // Relies on CurrentAlpha having been set just before this was scheduled (stages 2 and
            // 3 only).
            CurrentAlpha.gameObject.SetActive(false);
        }

        protected override void Init()
        {
            // Paths are relative to the view root; each stage root sits under its own anchor.
            one = FindChild("anch1/1");
            two = FindChild("anch2/2");
            three = FindChild("anch3/3");
            oneLabel = this.FindInChild<UILabel>("anch1/1/Label");
            twoLabel = this.FindInChild<UILabel>("anch2/2/Label");
            threeLabel = this.FindInChild<UILabel>("anch3/3/Label");
            oneAlpha = this.FindInChild<TweenAlpha>("anch1/1");
            twoAlpha = this.FindInChild<TweenAlpha>("anch2/2");
            threeAlpha = this.FindInChild<TweenAlpha>("anch3/3");
            onePos = this.FindInChild<TweenPosition>("anch1/1");
            twoPos = this.FindInChild<TweenPosition>("anch2/2");
            threePos = this.FindInChild<TweenPosition>("anch3/3");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<MapMode>.Instance.dataUpdated += DataUpdates;
        }

        /// <summary>
        /// Stores index and time before opening; HandleAfterOpenView recomputes time and mapTime
        /// from MapMode when it runs.
        /// </summary>
        public void Show(int index, float time)
        {
            this.time = time;
            mapTime = (int)time;
            isShowtime = false;
            currentIndex = index;
            base.OpenView();
        }

        private void ShowEventCopyTipsView()
        {
            isShowtime = true;
            // Reveals the current stage's child named "30059", which each stage hides on entry,
            // and enables label rewrites.
            NGUITools.FindChild(currentGo, "30059").SetActive(true);
        }

        /// <summary>
        /// Enters currentIndex's stage. From stage 2 on, it fades the previous stage, hides it 0.5
        /// s later, slides the new one in, sets its label and restarts a 5 s timer for
        /// ShowEventCopyTipsView. The label text is chosen by isTeamCopy.
        /// </summary>
        private void ShowTween()
        {
            bool isTeam = MapParser.Instance.isTeamCopy;
            switch (currentIndex)
            {
                case 1:
                    one.transform.localPosition = new Vector3(560f, 178f, 0f);
                    one.SetActive(true);
                    onePos.PlayForward();
                    currentLabel = oneLabel;
                    oneLabel.text = string.Format("[FAD22F]{0}[-]", isTeam ? "3次翻牌奖励，超高奖励！" : "1.5倍超高暴率");
                    currentGo = one;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    // Cancels any pending reveal so the 5 s delay counts from this stage's entry.
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    vp_Timer.In(5f, ShowEventCopyTipsView, null);
                    break;
                case 2:
                    two.transform.localPosition = new Vector3(560f, 178f, 0f);
                    isShowTweenNew2 = false;
                    oneAlpha.PlayForward();
                    CurrentAlpha = oneAlpha;
                    vp_Timer.In(0.5f, HideEventCopyTipsView, null);
                    two.SetActive(true);
                    twoPos.PlayForward();
                    currentLabel = twoLabel;
                    twoLabel.text = string.Format("[FAD22F]{0}[-]", isTeam ? "2次翻牌奖励，抓紧！" : "正常暴率");
                    currentGo = two;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    vp_Timer.In(5f, ShowEventCopyTipsView, null);
                    break;
                case 3:
                    three.transform.localPosition = new Vector3(560f, 178f, 0f);
                    isShowTweenNew3 = false;
                    twoAlpha.PlayForward();
                    CurrentAlpha = twoAlpha;
                    vp_Timer.In(0.5f, HideEventCopyTipsView, null);
                    three.SetActive(true);
                    threePos.PlayForward();
                    currentLabel = threeLabel;
                    threeLabel.text = string.Format("[FAD22F]{0}[-]", isTeam ? "1次翻牌奖励，加油！" : "0.7倍暴率");
                    currentGo = three;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    vp_Timer.In(5f, ShowEventCopyTipsView, null);
                    break;
            }
        }

        /// <summary>
        /// Same stage sequence as ShowTween, but always with the gold-map label wording and no team
        /// variant.
        /// </summary>
        private void ShowGoldTween()
        {
            switch (currentIndex)
            {
                case 1:
                    one.transform.localPosition = new Vector3(560f, 178f, 0f);
                    one.SetActive(true);
                    onePos.PlayForward();
                    currentLabel = oneLabel;
                    oneLabel.text = string.Format("[FAD22F]{0}[-]", "1.5倍超高暴率");
                    currentGo = one;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    vp_Timer.In(5f, ShowEventCopyTipsView, null);
                    break;
                case 2:
                    two.transform.localPosition = new Vector3(560f, 178f, 0f);
                    isShowTweenNew2 = false;
                    oneAlpha.PlayForward();
                    CurrentAlpha = oneAlpha;
                    vp_Timer.In(0.5f, HideEventCopyTipsView, null);
                    two.SetActive(true);
                    twoPos.PlayForward();
                    currentLabel = twoLabel;
                    twoLabel.text = string.Format("[FAD22F]{0}[-]", "正常暴率，赶快");
                    currentGo = two;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    vp_Timer.In(5f, ShowEventCopyTipsView, null);
                    break;
                case 3:
                    three.transform.localPosition = new Vector3(560f, 178f, 0f);
                    isShowTweenNew3 = false;
                    twoAlpha.PlayForward();
                    CurrentAlpha = twoAlpha;
                    vp_Timer.In(0.5f, HideEventCopyTipsView, null);
                    three.SetActive(true);
                    threePos.PlayForward();
                    currentLabel = threeLabel;
                    threeLabel.text = string.Format("[FAD22F]{0}[-]", "0.7倍暴率，赶快");
                    currentGo = three;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    vp_Timer.In(5f, ShowEventCopyTipsView, null);
                    break;
            }
        }

        /// <summary>
        /// Stage sequence without label text or a reveal timer; stage 1 sets isShowtime directly,
        /// so updates may write the label at once.
        /// </summary>
        private void ShowTween3()
        {
            switch (currentIndex)
            {
                case 1:
                    one.transform.localPosition = new Vector3(560f, 178f, 0f);
                    one.SetActive(true);
                    onePos.PlayForward();
                    isShowtime = true;
                    currentLabel = oneLabel;
                    currentGo = one;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    break;
                case 2:
                    two.transform.localPosition = new Vector3(560f, 178f, 0f);
                    isShowTweenNew2 = false;
                    oneAlpha.PlayForward();
                    CurrentAlpha = oneAlpha;
                    vp_Timer.In(0.5f, HideEventCopyTipsView, null);
                    two.SetActive(true);
                    twoPos.PlayForward();
                    currentLabel = twoLabel;
                    currentGo = two;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    break;
                case 3:
                    three.transform.localPosition = new Vector3(560f, 178f, 0f);
                    isShowTweenNew3 = false;
                    twoAlpha.PlayForward();
                    CurrentAlpha = twoAlpha;
                    vp_Timer.In(0.5f, HideEventCopyTipsView, null);
                    three.SetActive(true);
                    threePos.PlayForward();
                    currentLabel = threeLabel;
                    currentGo = three;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    break;
            }
        }

        /// <summary>
        /// Exp maps use only stage 1, with a 10 s reveal delay and no earlier timer cancelled.
        /// </summary>
        private void ShowExpTween()
        {
            one.transform.localPosition = new Vector3(560f, 178f, 0f);
            one.SetActive(true);
            onePos.PlayForward();
            currentLabel = oneLabel;
            oneLabel.text = string.Format("[FAD22F]{0}[-]", "3星可获得全部奖励奖励，超高奖励");
            currentGo = one;
            NGUITools.FindChild(currentGo, "30059").SetActive(false);
            isShowtime = false;
            vp_Timer.In(10f, ShowEventCopyTipsView, null);
        }

        public override void Update()
        {
            // Throttles to one pass per second of Time.time, and stops once time goes negative.
            // Example: a pass at 12.3 s sets nextTime to 13.3, so the next pass runs on the first
            // frame after that.
            if (Time.time > nextTime && time >= 0f)
            {
                nextTime = Time.time + 1f;
                switch (currentMapType)
                {
                    case mapTYpe.fuben:
                        UpdateFuben();
                        break;
                    case mapTYpe.exp:
                        UpdateExp();
                        break;
                    case mapTYpe.gold:
                        UpdateGold(dailyVo);
                        break;
                    // Team and material maps share one routine; UpdateMaterial picks the team
                    // wording itself.
                    case mapTYpe.team:
                    case mapTYpe.Material:
                        UpdateMaterial();
                        break;
                }
                // For exp and gold maps, time changes only through DataUpdates, so this close
                // depends on that event.
                if (time <= 0f)
                {
                    CloseView();
                }
            }
        }

        private void UpdateExp()
        {
            // Writes a fixed label only after the 10 s reveal has fired.
            if (gameObject != null && currentIndex != 0 && isShowtime)
            {
                oneLabel.text = "[FAD22F]完成所有波数为3星评价[-]";
            }
        }

        private void UpdateFuben()
        {
            // Passing false means a stage change leaves isShowtime false, so the countdown waits
            // for the 5 s reveal.
            UpdateStage(false);
            if (gameObject != null && currentIndex != 0 && isShowtime)
            {
                WriteCountdown("[FAD22F]1.5倍超高暴率\n[1ABA00]{0}[-]后降为2星评价[-]",
                    "[FAD22F]正常暴率\n[1ABA00]{0}[-]后降为1星评价[-]",
                    "[FAD22F]0.7倍暴率[1ABA00]{0}[-]后副本结束[-]");
            }
        }

        private void UpdateGold(DailyDungeonProcessVo vo)
        {
            // extraParam thresholds: 0 gives stage 1, 1 to 10 gives stage 2, above 10 gives stage
            // 3. Each transition plays once because of the isShowTweenNew flags.
            if (dailyVo != null)
            {
                if (vo.extraParam == 0)
                {
                    currentIndex = 1;
                }
                if (vo.extraParam > 0 && vo.extraParam <= 10 && isShowTweenNew2)
                {
                    isShowtime = false;
                    currentIndex = 2;
                    ShowGoldTween();
                }
                else if (vo.extraParam > 10 && isShowTweenNew3)
                {
                    isShowtime = false;
                    currentIndex = 3;
                    ShowGoldTween();
                }
            }
            else
            {
                currentIndex = 1;
            }
            if (gameObject != null && currentIndex != 0 && isShowtime)
            {
                switch (currentIndex)
                {
                    case 1:
                        // Stage 1 text is written once; clearing isShowtime stops repeat writes
                        // until a transition and reveal set it again.
                        oneLabel.text = "[FAD22F]1.5倍超高暴率\n逃跑1个降为2星[-]";
                        isShowtime = false;
                        break;
                    case 2:
                        twoLabel.text = "[FAD22F]正常暴率\n逃跑超过10个降为1星[-]";
                        break;
                    case 3:
                        threeLabel.text = "[FAD22F]0.7倍暴率\n完成全部波数挑战成功[-]";
                        break;
                }
            }
        }

        private void UpdateMaterial()
        {
            // Passing true means the countdown resumes on the next tick after a stage change,
            // without waiting for the reveal.
            UpdateStage(true);
            if (gameObject != null && currentIndex != 0 && isShowtime)
            {
                if (MapParser.Instance.isTeamCopy)
                {
                    WriteCountdown("[FAD22F]3次翻牌奖励\n[1ABA00]{0}[-]后降为2星评价[-]",
                        "[FAD22F]2次翻牌奖励\n[1ABA00]{0}[-]后降为1星评价[-]",
                        "[FAD22F]1次翻牌奖励\n[1ABA00]{0}[-]后副本结束[-]");
                }
                else
                {
                    WriteCountdown("[FAD22F]1.5倍超高暴率\n[1ABA00]{0}[-]后降为2星评价[-]",
                        "[FAD22F]正常暴率\n[1ABA00]{0}[-]后降为1星评价[-]",
                        "[FAD22F]0.7倍暴率\n[1ABA00]{0}[-]后副本结束[-]");
                }
            }
        }

        private void UpdateStage(bool showTimeOnChange)
        {
            // Remaining time is read fresh from the server clock each tick; min and sec set here
            // are overwritten by WriteCountdown.
            time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            min = (int)time / 60;
            minstr = TwoDigits(min);
            sec = (int)time % 60;
            secstr = TwoDigits(sec);
            // Example: mapTime 300 and timeList [60, 180]. At time 250, elapsed 50 stays in stage
            // 1; at time 200, elapsed 100 enters stage 2; at time 100, elapsed 200 enters stage 3.
            // If elapsed equals a threshold exactly, no branch runs that tick.
            float elapsed = mapTime - time;
            if (elapsed < timeList[0])
            {
                currentIndex = 1;
            }
            else if (elapsed > timeList[0] && elapsed < timeList[1] && isShowTweenNew2)
            {
                isShowtime = showTimeOnChange;
                currentIndex = 2;
                ShowTween();
            }
            else if (elapsed > timeList[1] && isShowTweenNew3)
            {
                isShowtime = showTimeOnChange;
                currentIndex = 3;
                ShowTween();
            }
            if (time <= 0f)
            {
                CloseView();
            }
        }

        /// <summary>
        /// Shows time left until the current stage ends. Stages 1 and 2 count down to their
        /// threshold; stage 3 counts down to map end. Example: timeList[0] 60, mapTime 300, time
        /// 250 gives 60 - 50 = 10, written as "00:10".
        /// </summary>
        private void WriteCountdown(string oneFormat, string twoFormat, string threeFormat)
        {
            int remaining;
            switch (currentIndex)
            {
                case 1:
                    remaining = (int)(timeList[0] - (mapTime - time));
                    SetMinSec(remaining);
                    oneLabel.text = string.Format(oneFormat, minstr + ":" + secstr);
                    break;
                case 2:
                    remaining = (int)(timeList[1] - (mapTime - time));
                    SetMinSec(remaining);
                    twoLabel.text = string.Format(twoFormat, minstr + ":" + secstr);
                    break;
                case 3:
                    SetMinSec((int)time);
                    threeLabel.text = string.Format(threeFormat, minstr + ":" + secstr);
                    break;
            }
        }

        /// <summary>
        /// Splits seconds into padded parts; 125 gives "02" and "05".
        /// </summary>
        private void SetMinSec(int seconds)
        {
            min = seconds / 60;
            sec = seconds % 60;
            minstr = TwoDigits(min);
            secstr = TwoDigits(sec);
        }

        private static string TwoDigits(int value)
        {
            // Pads values below 10 with a leading zero, so 7 becomes "07" and 42 stays "42".
            return value < 10 ? "0" + value : value.ToString();
        }

        public override string url
        {
            get
            {
                // Asset bundle path the base view loads the panel prefab from.
                return "UI/Copy/CopyTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                // Returning true asks the base view to destroy the panel on close, so Init runs
                // again on the next open.
                return true;
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }
    }
}

/*
 * Rules popup that shows the title and description of the SysRulesVo row whose key is panelId. The
 * row is looked up on every open, so reopening with another id shows that row's text. The extra
 * argument is not used.
 */
using com.game.data;
using com.game.module.test;

namespace com.game.Public.Rules
{
    /// <summary>
    /// Rules window: the rules text of a panel, from SysRulesVo.
    /// </summary>
    public class RulesView : BaseView<RulesView>
    {
        public static RulesView instance
        {
            get { return Singleton<RulesView>.Instance; }
        }
        private int panelId;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public void ShowWindow(int panelId, string extra)
        {
            this.panelId = panelId;
            OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // Find returns null when no row has this key, so panelId must name an existing rules
            // row.
            SysRulesVo rules = BaseDataMgr.instance.GetDataById<SysRulesVo>((uint)panelId);
            FindInChild<UILabel>("lab_title").text = rules.title;
            FindInChild<UILabel>("lab_desc").text = rules.desc;
        }
    }
}

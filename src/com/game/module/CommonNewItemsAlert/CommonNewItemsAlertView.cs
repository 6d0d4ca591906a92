/*
 * Items are gathered with addOneGoods and shown together when addComplete opens the popup. The
 * view lists each item's name and count using ItemsText, which FortunecatRewardView also uses. The
 * int arguments are not used.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.CommonNewItemsAlert
{
    /// <summary>
    /// "New items" popup: items are queued, then shown together.
    /// </summary>
    public class CommonNewItemsAlertView : BaseView<CommonNewItemsAlertView>
    {
        private List<PGoodsItem> queued = new List<PGoodsItem>();
        private List<PGoodsItem> shown;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public void addOneGoods(uint goodsId, uint count, int arg3)
        {
            queued.Add(new PGoodsItem { id = goodsId, count = count });
        }

        public void addComplete(int arg)
        {
            // Swapping lists freezes what this popup shows; items added after this point wait for
            // the next addComplete.
            shown = queued;
            queued = new List<PGoodsItem>();
            OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            FindInChild<UILabel>("lab_items").text = ItemsText(shown);
        }

        // One line per item: its name and count.
        public static string ItemsText(List<PGoodsItem> items)
        {
            // Every item id must have a SysItemVo row, because a missing row gives null here. For
            // example, id 7 with count 3 becomes that row's name followed by ×3.
            return string.Join("\n", items.ConvertAll(item => BaseDataMgr.instance.GetDataById<SysItemVo>(item.id).name + "×" + item.count));
        }
    }
}

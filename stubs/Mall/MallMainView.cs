// Stand-in for the game's mall window, which is not part of this code: it opens through BaseView
// on the tab it is given.
using com.game.module.test;

namespace com.game.module.Mall
{
    public class MallMainView : BaseView<MallMainView>
    {
        public enum OpenType
        {
            Pay,
        }

        public OpenType Tab;

        public void OpenView(OpenType type)
        {
            Tab = type;
            OpenView();
        }
    }
}

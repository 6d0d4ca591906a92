/*
 * UI text helpers. One wraps text in a colour markup tag. The others map a money type to its
 * display name and icon name by indexing two parallel arrays with the enum value.
 */
namespace com.game.consts
{
    public class ColorConst
    {
        public static string Color9Text(string text)
        {
            return "[5e4641]" + text + "[-]";
        }
    }

    public class StoreShopConst
    {
        public enum MoneyType
        {
            Diamond = 1,
            BindDiamond = 2,
            Gold = 3,
        }

        /// <summary>
        /// Index 0 is a placeholder, so the enum values 1 to 3 index the arrays directly. Any other
        /// value is out of range and throws.
        /// </summary>
        private static readonly string[] names = { "", "钻石", "绑钻", "金币" };
        private static readonly string[] icons = { "", "zuanshi", "bangzuan", "jinbi" };

        public static string getMoneyNameByMoneyType(MoneyType type)
        {
            return names[(int)type];
        }

        public static string getMoneyIconByMoneyType(MoneyType type)
        {
            return icons[(int)type];
        }
    }
}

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
        }

        public static string getMoneyNameByMoneyType(MoneyType type)
        {
            throw new System.NotImplementedException();
        }

        public static string getMoneyIconByMoneyType(MoneyType type)
        {
            throw new System.NotImplementedException();
        }
    }
}

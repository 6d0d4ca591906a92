using com.game.module.test;
using Payment;

namespace com.game.module.Mall
{
    /// <summary>
    /// Payment entry: hands the order to the payment platform.
    /// </summary>
    public class PayView : BaseView<PayView>
    {
        public void GoToPay(int money, int amount, string productId, string productName, bool flag)
        {
            PaymentPlatform.Pay(new PayOrder { money = money, amount = amount, productId = productId, productName = productName });
        }
    }
}

// Stand-in for the payment platform (billing SDK): records each order and answers unpaid;
// only a test's own call to AnswerPaid makes it answer paid.
using System.Collections.Generic;

namespace Payment
{
    public class PayOrder
    {
        public int money;
        public int amount;
        public string productId;
        public string productName;
        public bool paid;
    }

    public static class PaymentPlatform
    {
        public static List<PayOrder> Orders = new List<PayOrder>();
        private static bool answerPaid;

        public static void AnswerPaid(bool paid)
        {
            answerPaid = paid;
        }

        public static bool Pay(PayOrder order)
        {
            order.paid = answerPaid;
            Orders.Add(order);
            return order.paid;
        }
    }
}

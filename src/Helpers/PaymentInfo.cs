/*
 * Plain data carriers for payments. PaymentInfo keeps a transaction id and an integer method code,
 * PaymentType defines two such codes, PaymentDetails carries an amount due, and Discounts is
 * serialized to a JSON string by RestService.SavePayment.
 */
using Newtonsoft.Json.Linq;

namespace ClubManagerPRO.Helpers
{
    public class PaymentInfo
    {
        public string TransactionId { get; set; }
        public int PaymentMethod { get; set; }
        public bool IsSubscription { get; set; }
    }

    public static class PaymentType
    {
        /// <summary>
        /// These codes are integers rather than an enum, so they can be assigned directly to int
        /// fields such as PaymentInfo.PaymentMethod.
        /// </summary>
        public const int Paypal = 11;
        public const int Stripe = 12;
    }

    public class PaymentDetails
    {
        public string TipoPagamento { get; set; }
        public decimal ImportoDovuto { get; set; }
        public string Nome { get; set; }
        public bool IsSubscription { get; set; }
    }

    public class Discounts
    {
        public double? UserDiscount { get; set; }
        public string UserTypeDiscount { get; set; }
        /// <summary>
        /// Held as a raw JObject, so its shape is whatever the caller puts in, and it is serialized
        /// unchanged.
        /// </summary>
        public JObject PromotionDetails { get; set; }
    }
}

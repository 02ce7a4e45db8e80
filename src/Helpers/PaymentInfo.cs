using Newtonsoft.Json.Linq;

namespace ClubManagerPRO.Helpers
{
    public class PaymentInfo
    {
        public string TransactionId { get; set; }
        public int PaymentMethod { get; set; }
        public bool IsSubscription { get; set; }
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
        public JObject PromotionDetails { get; set; }
    }
}

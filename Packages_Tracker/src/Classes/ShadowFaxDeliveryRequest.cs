/*
 * Two plain property bags: one holds a scheduled date and an order status, the other a history
 * entry's times, comment and state, all as unparsed strings.
 */
namespace Classes
{
    public class ShadowFaxDeliveryRequest
    {
        public string scheduled_date { get; set; }
        public string order_status { get; set; }
    }

    public class ShadowFaxDeliveryRequestHistories
    {
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public string comment { get; set; }
        public string state { get; set; }
    }
}

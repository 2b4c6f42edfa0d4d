/*
 * Maps the GetMyeBayBuyingResponse XML for XmlSerializer into a nested tree: the won list holds an
 * array of order transactions, each with one Transaction and an Order that carries its own
 * transaction array, and every transaction leads to an item with listing details. Each constructor
 * builds its child objects and empty lists, and the serializer only replaces members whose
 * elements appear. A chain such as wonList.orderTransactionArray.orderTransaction is therefore
 * non-null even when those elements are missing from the XML.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Classes
{
    /// <summary>
    /// Deserializing a document whose root element has another name or namespace fails with this
    /// type.
    /// </summary>
    [XmlRoot("GetMyeBayBuyingResponse", Namespace = "urn:ebay:apis:eBLBaseComponents", IsNullable = false)]
    public class EbayListOrdersXML
    {
        [XmlElement("WonList")]
        public EbayListOrdersWonList wonList { get; set; }

        public EbayListOrdersXML()
        {
            wonList = new EbayListOrdersWonList();
        }
    }
    public class EbayListOrdersWonList
    {
        [XmlElement("OrderTransactionArray")]
        public EbayListOrdersOrderTransactionArray orderTransactionArray { get; set; }

        public EbayListOrdersWonList()
        {
            orderTransactionArray = new EbayListOrdersOrderTransactionArray();
        }
    }
    public class EbayListOrdersOrderTransactionArray
    {
        /// <summary>
        /// Because XmlElement is on the list with no wrapper element, each repeated
        /// OrderTransaction sibling becomes one list entry.
        /// </summary>
        [XmlElement("OrderTransaction")]
        public List<EbayListOrdersOrderTransaction> orderTransaction { get; set; }

        public EbayListOrdersOrderTransactionArray()
        {
            orderTransaction = new List<EbayListOrdersOrderTransaction>();
        }
    }
    public class EbayListOrdersOrderTransaction
    {
        [XmlElement("Transaction")]
        public EbayListOrdersTransaction transaction { get; set; }
        [XmlElement("Order")]
        public EbayListOrdersOrder order { get; set; }

        public EbayListOrdersOrderTransaction()
        {
            // Both Transaction and Order are pre-created, so either can be read without null
            // checks when only one appears in the XML.
            transaction = new EbayListOrdersTransaction();
            order = new EbayListOrdersOrder();
        }
    }
    public class EbayListOrdersOrder
    {
        [XmlElement("TransactionArray")]
        public EbayListOrdersTransactionArray transactionArray { get; set; }

        public EbayListOrdersOrder()
        {
            transactionArray = new EbayListOrdersTransactionArray();
        }
    }
    public class EbayListOrdersTransactionArray
    {
        [XmlElement("Transaction")]
        public List<EbayListOrdersTransaction> transaction { get; set; }

        public EbayListOrdersTransactionArray()
        {
            transaction = new List<EbayListOrdersTransaction>();
        }
    }
    public class EbayListOrdersTransaction
    {
        /// <summary>
        /// Kept as the raw element text; no date parsing happens here.
        /// </summary>
        [XmlElement("CreatedDate")]
        public string createdDate { get; set; }
        [XmlElement("OrderLineItemID")]
        public string orderLineItemId { get; set; }
        [XmlElement("Item")]
        public EbayListOrdersItem item { get; set; }

        public EbayListOrdersTransaction()
        {
            item = new EbayListOrdersItem();
        }
    }
    public class EbayListOrdersItem
    {
        [XmlElement("Title")]
        public string title { get; set; }
        [XmlElement("Site")]
        public string site { get; set; }
        [XmlElement("ListingDetails")]
        public EbayListOrdersListingDetails listingDetails { get; set; }

        public EbayListOrdersItem()
        {
            listingDetails = new EbayListOrdersListingDetails();
        }
    }
    public class EbayListOrdersListingDetails
    {
        /// <summary>
        /// Left null when the element is absent, since no constructor sets it.
        /// </summary>
        [XmlElement("ViewItemURLForNaturalSearch")]
        public string viewItemURLForNaturalSearch { get; set; }
    }
}

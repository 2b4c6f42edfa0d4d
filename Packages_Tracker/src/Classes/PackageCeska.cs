/*
 * Shapes used to deserialize the Česká Pošta JSON reply: a parcel with an optional delivery date
 * and its list of dated events.
 */
using System.Collections.Generic;

namespace Classes
{
	public class PackageCeska
	{
		public string deliveryDate { get; set; }
		public List<CeskaStates> states { get; set; }
	}

	public class CeskaStates
	{
		public string date { get; set; }
		public string text { get; set; }
		public string postoffice { get; set; }
	}
}

/*
 * Two China Post result shapes: ChinaPostXML maps a "data" XML root whose repeated "rdata"
 * elements become rdata objects, and PackageChinaPost holds the time, status text and city of one
 * event.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Classes;

[XmlRoot("data")]
public class ChinaPostXML
{
	[XmlElement("rdata")]
	public List<rdata> trackings { get; set; }

	/// <summary>
	/// trackings starts as an empty list, so it is not null even when the XML has no rdata
	/// elements.
	/// </summary>
	public ChinaPostXML()
	{
		trackings = new List<rdata>();
	}
}

public class rdata
{
	[XmlElement("D_SJSJ")]
	public string fecha { get; set; }

	[XmlElement("V_GJDM")]
	public string lang { get; set; }

	[XmlElement("V_CXCLJBH")]
	public string number { get; set; }

	[XmlElement("V_ZT")]
	public string estado { get; set; }

	[XmlElement("N_XH")]
	public string numSec { get; set; }
}

public class PackageChinaPost
{
	public string opTime { get; set; }

	public string statusDesc { get; set; }

	public string opOrgCity { get; set; }
}

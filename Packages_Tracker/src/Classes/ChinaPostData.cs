/*
 * Holds one China Post tracking event: its time, description and location.
 */
namespace Classes;

public class ChinaPostData
{
	public string time { get; set; }

	public string context { get; set; }

	public string location { get; set; }
}

/*
 * Carries two base64-encoded PNG images together with a uuid string.
 */
namespace Classes;

public class ChinaPostVerifyImg
{
	public string CutPng_base64 { get; set; }

	public string uuid { get; set; }

	public string YYPng_base64 { get; set; }
}

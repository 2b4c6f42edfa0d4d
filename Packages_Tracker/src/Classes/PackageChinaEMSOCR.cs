/*
 * Nested shape of an OCR result: regions hold lines, lines hold words, and each word carries its
 * recognized text.
 */
using System.Collections.Generic;

namespace Classes;

public class PackageChinaEMSOCR
{
	public List<OCRChinaEMSRegions> regions { get; set; }
}

public class OCRChinaEMSRegions
{
	public List<OCRChinaEMSLines> lines { get; set; }
}

public class OCRChinaEMSLines
{
	public List<OCRChinaEMSWords> words { get; set; }
}

public class OCRChinaEMSWords
{
	public string text { get; set; }
}

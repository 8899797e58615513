/*
 * Reads and writes an XML settings file whose root <settings> holds a <font> block (family, size,
 * style) and a <syntax> block of three color values. It also collects highlight words from
 * elements named after HighlightElement. CreateDefaultSettings writes a complete starting file.
 * The two readers return Hashtables keyed by child element name, and the two Save methods take
 * Hashtables with those same keys and write them back. Failures found by the checks are reported
 * through the XMLSaveError event and end the method with a null result or an early return. No
 * state is kept between calls, because every method loads the file afresh.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
namespace SQLQueryAgent
{
    class XMLSave
    {
        /// <summary>
        /// GetHighlightElements uses these member names verbatim as XML tag names through ToString,
        /// so renaming a member changes which elements are read.
        /// </summary>
        public enum HighlightElement
        {
            sql = 0,
            tsql = 1,
            vars = 2
        }

        public delegate void XMLSaveErrorEvent(string Message);
        /// <summary>
        /// Every raise is guarded by a null check, so with no subscriber a failure is silent and
        /// the caller only sees a null result or an early return.
        /// </summary>
        public event XMLSaveErrorEvent XMLSaveError;
        /// <summary>
        /// True when the text form of Expression parses as a double under invariant culture with
        /// NumberStyles.Any; for example "-16776961" and "12" pass and "abc" fails. Callers keep
        /// the original text rather than the parsed number, so a value such as "12.5" is passed on
        /// unchanged.
        /// </summary>
        public static bool IsNumeric(Object Expression)
        {
            bool isNum;
            double retNum;
            isNum = Double.TryParse(Convert.ToString(Expression),
                System.Globalization.NumberStyles.Any,
                System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }

        /// <summary>
        /// Builds the full default document, DTD included, in memory and writes it only when the
        /// file is missing or OverwriteIfExists is true. Otherwise it raises XMLSaveError and the
        /// existing file is kept.
        /// </summary>
        public void CreateDefaultSettings(string XMLFile, bool OverwriteIfExists)
        {
            System.Xml.XmlDocument xmlSettingsDoc;
            xmlSettingsDoc = new XmlDocument();
            // Assigning InnerXml parses the text at once, so any edit to this literal must stay
            // well-formed or this line throws. The <settings> content gives FontSettings and
            // SyntaxSettings what they need: one <font> and one <syntax>, each with all of its
            // children present.
            xmlSettingsDoc.InnerXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<!DOCTYPE settings[\n<!ELEMENT settings (font)>\n" +
                "<!ELEMENT font (family,size,style)>\n" +
                "<!ELEMENT family (#PCDATA)>\n" +
                "<!ELEMENT size (#PCDATA)>\n" +
                "<!ELEMENT style (#PCDATA)>\n" +
                "<!ELEMENT settings (syntax)>\n" +
                "<!ELEMENT syntax (color_sql, color_tsql, color_vars)>\n" +
                "<!ELEMENT color_sql (#PCDATA)>\n" +
                "<!ELEMENT color_tsql (#PCDATA)>\n" +
                "<!ELEMENT color_vars (#PCDATA)>\n" +
                "]>\n<settings>\n<font>\n<family>Times New Roman</family>\n" +
                "<size>12</size>\n<style>Regular</style>\n</font>\n<syntax>\n" +
                "<color_sql>-16776961</color_sql>\n<color_tsql>-7667712</color_tsql>\n" +
                "<color_vars>-65408</color_vars>\n</syntax>\n</settings>";

            if (File.Exists(XMLFile) == false)
                xmlSettingsDoc.Save(XMLFile);
            else if (OverwriteIfExists == true)
            {
                File.Delete(XMLFile);
                xmlSettingsDoc.Save(XMLFile);
            }
            else if (XMLSaveError != null)
                XMLSaveError("Die Datei " + XMLFile + " existiert und der Parameter zum Überschreiben ist auf false gesetzt.");
        }

        /// <summary>
        /// Returns family, size and style from the first &lt;font&gt; element. It returns null when
        /// the file is missing, has no &lt;font&gt;, or lacks one of the three children; a missing
        /// child causes a null reference that the catch reports as a damaged file. "size" holds the
        /// element text as a string when numeric but the int 12 otherwise, so readers must handle
        /// both types.
        /// </summary>
        public Hashtable FontSettings(string XMLFile)
        {
            Hashtable myTable = new Hashtable();
            System.Xml.XmlDocument xmlSettingsDoc = new XmlDocument();
            // With no resolver, Load fetches nothing from outside the file, such as an external
            // DTD.
            xmlSettingsDoc.XmlResolver = null;
            // The list is requested before Load but is live, so after Load its Count and items
            // reflect the loaded <font> elements.
            XmlNodeList nodeList = xmlSettingsDoc.GetElementsByTagName("font");
            XmlNode n;

            try
            {
                if (File.Exists(XMLFile) == false)
                {
                    if (XMLSaveError != null)
                        XMLSaveError("Die Datei " + XMLFile + " existiert nicht.");
                    return null;
                }

                xmlSettingsDoc.Load(XMLFile);

                if (nodeList.Count <= 0)
                {
                    if (XMLSaveError != null)
                        XMLSaveError("Die Datei " + XMLFile + " enthält kein Element \"font\".");
                    return null;
                }

                // Only the first <font> is read; any further ones are ignored.
                n = nodeList.Item(0);
                // n["family"] is null when the child is missing, and reading InnerText then throws
                // into the catch below.
                myTable.Add("family", n["family"].InnerText);

                // Example: "<size>big</size>" yields the int 12, while "<size>14</size>" yields
                // the string "14".
                if (IsNumeric(n["size"].InnerText) == false)
                    myTable.Add("size", 12);
                else
                    myTable.Add("size", n["size"].InnerText);


                myTable.Add("style", n["style"].InnerText);


                return myTable;
            }
            catch (Exception e)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die Datei " + XMLFile + " ist fehlerhaft: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Follows the same pattern as FontSettings for the first &lt;syntax&gt; element. Each
        /// color entry is the element text as a string when numeric, or otherwise an ARGB int from
        /// a fixed Color (Blue, Red, Lime), so value types are mixed. A missing child element ends
        /// in the catch and a null result.
        /// </summary>
        public Hashtable SyntaxSettings(string XMLFile)
        {
            Hashtable myTable = new Hashtable();
            System.Xml.XmlDocument xmlSettingsDoc = new XmlDocument();
            xmlSettingsDoc.XmlResolver = null;
            // A live list, filled by the Load below just as in FontSettings.
            XmlNodeList nodeList = xmlSettingsDoc.GetElementsByTagName("syntax");
            XmlNode n;

            try
            {
                if (File.Exists(XMLFile) == false)
                {
                    if (XMLSaveError != null)
                        XMLSaveError("Die Datei " + XMLFile + " existiert nicht.");
                    return null;
                }

                xmlSettingsDoc.Load(XMLFile);

                if (nodeList.Count <= 0)
                {
                    if (XMLSaveError != null)
                        XMLSaveError("Die Datei " + XMLFile + " enthält kein Element \"syntax\".");
                    return null;
                }

                n = nodeList.Item(0);

                if (IsNumeric(n["color_sql"].InnerText) == false)
                    myTable.Add("color_sql", Color.Blue.ToArgb());
                else
                    myTable.Add("color_sql", n["color_sql"].InnerText);

                if (IsNumeric(n["color_tsql"].InnerText) == false)
                    myTable.Add("color_tsql", Color.Red.ToArgb());
                else
                    myTable.Add("color_tsql", n["color_tsql"].InnerText);

                if (IsNumeric(n["color_vars"].InnerText) == false)
                    myTable.Add("color_vars", Color.Lime.ToArgb());
                else
                    myTable.Add("color_vars", n["color_vars"].InnerText);


                return myTable;
            }
            catch (Exception e)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die Datei " + XMLFile + " ist fehlerhaft: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Checks that the file exists and that Settings has all three keys before touching
        /// anything, then loads the file. It either overwrites the texts of the first &lt;font&gt;
        /// or appends a new &lt;font&gt; when none exists. Values are written with ToString, so any
        /// value type is accepted.
        /// </summary>
        public void SaveFontSettings(string XMLFile, Hashtable Settings)
        {
            System.Xml.XmlDocument xmlSettingsDoc = new XmlDocument();
            xmlSettingsDoc.XmlResolver = null;
            System.Xml.XmlNodeList nodes;
            int i = 0;
            XmlNode fontNode;
            XmlElement fontElement;

            if (File.Exists(XMLFile) == false)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die Datei " + XMLFile + " existiert nicht.");
                return;
            }

            if (Settings.ContainsKey("family") == false)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die angegebene HashTable enthält kein Schlüsselfeld \"family\".");
                return;
            }

            if (Settings.ContainsKey("size") == false)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die angegebene HashTable enthält kein Schlüsselfeld \"size\".");
                return;
            }

            if (Settings.ContainsKey("style") == false)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die angegebene HashTable enthält kein Schlüsselfeld \"style\".");
                return;
            }

            // A live list, populated by the Load that follows.
            nodes = xmlSettingsDoc.GetElementsByTagName("font");

            try
            {
                xmlSettingsDoc.Load(XMLFile);
            }
            catch (Exception ex)
            {
                if (XMLSaveError != null)
                    XMLSaveError(ex.Message);
                return;
            }

            if (nodes.Count > 0)
            {
                // If the first <font> lacks any child, the indexer returns null and the assignment
                // throws. The catch then rebuilds the whole block instead of patching it.
                try
                {
                    nodes.Item(0)["family"].InnerText = Settings["family"].ToString();
                    nodes.Item(0)["size"].InnerText = Settings["size"].ToString();
                    nodes.Item(0)["style"].InnerText = Settings["style"].ToString();
                }
                catch (Exception)
                {
                    i = 0;

                    // i advances only past kept nodes, since the next node slides into the slot
                    // of a removed one.
                    while (i < xmlSettingsDoc.GetElementsByTagName("settings").Item(0).ChildNodes.Count)
                    {
                        if (xmlSettingsDoc.GetElementsByTagName("settings").Item(0).ChildNodes[i].Name == "font")
                            xmlSettingsDoc.GetElementsByTagName("settings").Item(0).RemoveChild(xmlSettingsDoc.GetElementsByTagName("settings").Item(0).ChildNodes[i]);
                        else
                            i++;
                    }

                    // This save writes the file with every <font> removed. The final Save writes
                    // it again with the rebuilt block, so between the two writes the file holds no
                    // font settings.
                    xmlSettingsDoc.Save(XMLFile);

                    // The rebuilt node gets its children in the order family, size, style,
                    // matching the DTD. It is appended to the document element, so it ends up
                    // after <syntax> rather than in its old position.
                    fontNode = xmlSettingsDoc.CreateNode(XmlNodeType.Element, "font", "");

                    //Hinzufügen der Sub-Elemente des <font>-Knotens
                    fontElement = xmlSettingsDoc.CreateElement("family");
                    fontElement.InnerText = Settings["family"].ToString();
                    fontNode.AppendChild(fontElement);

                    fontElement = xmlSettingsDoc.CreateElement("size");
                    fontElement.InnerText = Settings["size"].ToString();
                    fontNode.AppendChild(fontElement);

                    fontElement = xmlSettingsDoc.CreateElement("style");
                    fontElement.InnerText = Settings["style"].ToString();
                    fontNode.AppendChild(fontElement);

                    //Den <font>-Knoten als Child-Element von <settings> anfügen
                    xmlSettingsDoc.DocumentElement.AppendChild(fontNode);
                }
            }
            else
            {
                //Ein neuer <font>-Knoten wird erzeugt
                fontNode = xmlSettingsDoc.CreateNode(XmlNodeType.Element, "font", "");

                //Hinzufügen der Sub-Elemente des <font>-Knotens
                fontElement = xmlSettingsDoc.CreateElement("family");
                fontElement.InnerText = Settings["family"].ToString();
                fontNode.AppendChild(fontElement);

                fontElement = xmlSettingsDoc.CreateElement("size");
                fontElement.InnerText = Settings["size"].ToString();
                fontNode.AppendChild(fontElement);

                fontElement = xmlSettingsDoc.CreateElement("style");
                fontElement.InnerText = Settings["style"].ToString();
                fontNode.AppendChild(fontElement);

                //Den <font>-Knoten als Child-Element von <settings> anfügen
                xmlSettingsDoc.DocumentElement.AppendChild(fontNode);
            }

            // Reached by both the patched path and the newly built path.
            xmlSettingsDoc.Save(XMLFile);
        }

        /// <summary>
        /// Mirrors SaveFontSettings for the &lt;syntax&gt; block, using the keys color_sql,
        /// color_tsql and color_vars. It validates the file and keys, then patches the first
        /// &lt;syntax&gt; in place. On a missing child it removes every &lt;syntax&gt; under
        /// &lt;settings&gt;, saves, and appends a freshly built block.
        /// </summary>
        public void SaveSyntaxSettings(string XMLFile, Hashtable Settings)
        {
            System.Xml.XmlDocument xmlSettingsDoc = new XmlDocument();
            xmlSettingsDoc.XmlResolver = null;
            System.Xml.XmlNodeList nodes;
            int i = 0;
            XmlNode syntaxNode;
            XmlElement syntaxElement;

            if (File.Exists(XMLFile) == false)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die Datei " + XMLFile + " existiert nicht.");
                return;
            }

            if (Settings.ContainsKey("color_sql") == false)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die angegebene HashTable enthält kein Schlüsselfeld \"color_sql\".");
                return;
            }

            if (Settings.ContainsKey("color_tsql") == false)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die angegebene HashTable enthält kein Schlüsselfeld \"color_tsql\".");
                return;
            }

            if (Settings.ContainsKey("color_vars") == false)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die angegebene HashTable enthält kein Schlüsselfeld \"color_vars\".");
                return;
            }

            // A live list, populated by the Load that follows.
            nodes = xmlSettingsDoc.GetElementsByTagName("syntax");

            try
            {
                xmlSettingsDoc.Load(XMLFile);
            }
            catch (Exception ex)
            {
                if (XMLSaveError != null)
                    XMLSaveError(ex.Message);
                return;
            }

            if (nodes.Count > 0)
            {
                try
                {
                    // A missing color child makes this throw, which switches to rebuilding the
                    // block.
                    nodes.Item(0)["color_sql"].InnerText = Settings["color_sql"].ToString();
                    nodes.Item(0)["color_tsql"].InnerText = Settings["color_tsql"].ToString();
                    nodes.Item(0)["color_vars"].InnerText = Settings["color_vars"].ToString();
                }
                catch (Exception)
                {
                    i = 0;

                    // As in the <font> removal loop, i advances only past kept nodes.
                    while (i < xmlSettingsDoc.GetElementsByTagName("settings").Item(0).ChildNodes.Count)
                    {
                        if (xmlSettingsDoc.GetElementsByTagName("settings").Item(0).ChildNodes[i].Name == "syntax")
                            xmlSettingsDoc.GetElementsByTagName("settings").Item(0).RemoveChild(xmlSettingsDoc.GetElementsByTagName("settings").Item(0).ChildNodes[i]);
                        else
                            i++;
                    }

                    // This intermediate write leaves the file without any <syntax> until the final
                    // Save below.
                    xmlSettingsDoc.Save(XMLFile);

                    syntaxNode = xmlSettingsDoc.CreateNode(XmlNodeType.Element, "syntax", "");

                    //Hinzufügen der Sub-Elemente des <syntax>-Knotens
                    syntaxElement = xmlSettingsDoc.CreateElement("color_sql");
                    syntaxElement.InnerText = Settings["color_sql"].ToString();
                    syntaxNode.AppendChild(syntaxElement);

                    syntaxElement = xmlSettingsDoc.CreateElement("color_tsql");
                    syntaxElement.InnerText = Settings["color_tsql"].ToString();
                    syntaxNode.AppendChild(syntaxElement);

                    syntaxElement = xmlSettingsDoc.CreateElement("color_vars");
                    syntaxElement.InnerText = Settings["color_vars"].ToString();
                    syntaxNode.AppendChild(syntaxElement);

                    //Den <syntax>-Knoten als Child-Element von <settings> anfügen
                    xmlSettingsDoc.DocumentElement.AppendChild(syntaxNode);
                }
            }
            else
            {
                //Ein neuer <syntax>-Knoten wird erzeugt
                syntaxNode = xmlSettingsDoc.CreateNode(XmlNodeType.Element, "syntax", "");

                //Hinzufügen der Sub-Elemente des <syntax>-Knotens
                syntaxElement = xmlSettingsDoc.CreateElement("color_sql");
                syntaxElement.InnerText = Settings["color_sql"].ToString();
                syntaxNode.AppendChild(syntaxElement);

                syntaxElement = xmlSettingsDoc.CreateElement("color_tsql");
                syntaxElement.InnerText = Settings["color_tsql"].ToString();
                syntaxNode.AppendChild(syntaxElement);

                syntaxElement = xmlSettingsDoc.CreateElement("color_vars");
                syntaxElement.InnerText = Settings["color_vars"].ToString();
                syntaxNode.AppendChild(syntaxElement);

                //Den <syntax>-Knoten als Child-Element von <settings> anfügen
                xmlSettingsDoc.DocumentElement.AppendChild(syntaxNode);
            }

            xmlSettingsDoc.Save(XMLFile);
        }

        /// <summary>
        /// Returns, as strings in document order, the InnerText of every element anywhere in the
        /// document whose tag equals the enum member name (sql, tsql or vars). It returns null when
        /// the file is missing, holds no such element, or cannot be loaded. A file made by
        /// CreateDefaultSettings contains none of these elements, so it yields null plus an error
        /// event.
        /// </summary>
        public ArrayList GetHighlightElements(string XMLFile, HighlightElement myElement)
        {
            ArrayList myArray = new ArrayList();
            System.Xml.XmlDocument xmlSettingsDoc = new XmlDocument();
            xmlSettingsDoc.XmlResolver = null;
            // The tag name comes from the enum's ToString; the list is live and is filled by the
            // Load below.
            XmlNodeList nodeList = xmlSettingsDoc.GetElementsByTagName(myElement.ToString());
            XmlNode n;
            int i = 0;

            try
            {
                if (File.Exists(XMLFile) == false)
                {
                    if (XMLSaveError != null)
                        XMLSaveError("Die Datei " + XMLFile + " existiert nicht.");
                    return null;
                }

                xmlSettingsDoc.Load(XMLFile);

                if (nodeList.Count <= 0)
                {
                    if (XMLSaveError != null)
                        XMLSaveError("Die Datei " + XMLFile + " enthält kein Element \"" + myElement.ToString() + "\".");
                    return null;
                }

                i = 0;
                while (i < nodeList.Count)
                {
                    n = nodeList[i];

                    myArray.Add(n.InnerText);

                    i++;
                }

                return myArray;
            }
            catch (Exception e)
            {
                if (XMLSaveError != null)
                    XMLSaveError("Die Datei " + XMLFile + " ist fehlerhaft: " + e.Message);
                return null;
            }
        }
    }
}

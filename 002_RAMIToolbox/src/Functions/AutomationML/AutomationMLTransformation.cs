/*
 * Picks an engine from an AutomationML library for the Enterprise Architect element currently in
 * context, and writes that engine into the element it traces to. TransformSystemUnitClass loads
 * the library file and collects each engine's maximum speed, maximum power and height into three
 * dictionaries keyed by engine name. It then reads the speed and power requirements from the
 * source element's tagged values. Engines above the power limit are dropped, and the one whose
 * speed is nearest the requested speed wins.
 */
using System;
using System.IO;
using System.Linq;
using Toolbox.Core.Interfaces;
using System.Xml;
using EA;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RAMIToolbox.Functions.AutomationML
{
    static class AutomationMLTransformation
    {
        /// <summary>
        /// The library path is read through Toolbox.Info.AssemblyDirectory, so this field must be
        /// assigned before TransformSystemUnitClass runs; a null value throws
        /// NullReferenceException at the load.
        /// </summary>
        public static IToolboxInfo Toolbox;

		public static void TransformSystemUnitClass(Repository Repository)
		{
            // Only a single element with the Functional Group stereotype is handled; any other
            // context returns silently, without a message.
            if (Repository.GetContextItemType() == ObjectType.otElement)
            {
                Element elem = Repository.GetContextObject();

                if (elem.Stereotype == "Functional Group")
                {

                    XmlDocument docElements = new XmlDocument();
                    // With no resolver, external references in the library such as DTDs are not
                    // fetched while loading.
                    docElements.XmlResolver = null;
                    docElements.Load(Path.Combine(Toolbox.Info.AssemblyDirectory, "SiemensEnginesLib.aml"));

                    Dictionary<string, int> engineSpeed = new Dictionary<string, int>();
                    Dictionary<string, double> enginePower = new Dictionary<string, double>();
                    Dictionary<string, int> engineHeight = new Dictionary<string, int>();

                    // Doubles parse with a fixed '.' decimal separator, so "75.5" reads the same
                    // under any Windows culture. The Convert.ToInt32 calls take no provider and
                    // use the current culture.
                    NumberFormatInfo provider = new NumberFormatInfo();
                    provider.NumberDecimalSeparator = ".";
                    provider.NumberGroupSeparator = ",";

                    // Only the path SystemUnitClassLib, SystemUnitClass, InternalElement,
                    // Attribute is walked, and engines nested deeper are not read. Each
                    // InternalElement's Name attribute becomes the key in all three dictionaries.
                    foreach (XmlNode libNode in docElements.DocumentElement.ChildNodes)
                    {
                        if (libNode.Name == "SystemUnitClassLib")
                        {
                            foreach (XmlNode classNode in libNode.ChildNodes)
                            {
                                if (classNode.Name == "SystemUnitClass")
                                {
                                    foreach (XmlNode elementNode in classNode.ChildNodes)
                                    {
                                        if (elementNode.Name == "InternalElement")
                                        {
                                            foreach (XmlNode attributeNode in elementNode.ChildNodes)
                                            {
                                                if (attributeNode.Name == "Attribute")
                                                {
                                                    if (attributeNode.Attributes["Name"]?.InnerText == "Speed max")
                                                    {
                                                        foreach (XmlNode valueNode in attributeNode.ChildNodes)
                                                        {
                                                            // Add throws if two InternalElements share a name,
                                                            // if an attribute holds more than one child node, or
                                                            // if the Name attribute is missing, which gives a
                                                            // null key. Non-integer text throws FormatException.
                                                            engineSpeed.Add(elementNode.Attributes["Name"]?.InnerText, Convert.ToInt32(valueNode.InnerText));
                                                        }
                                                    }
                                                }
                                                if (attributeNode.Name == "Attribute")
                                                {
                                                    if (attributeNode.Attributes["Name"]?.InnerText == "Power max")
                                                    {
                                                        foreach (XmlNode valueNode in attributeNode.ChildNodes)
                                                        {
                                                            enginePower.Add(elementNode.Attributes["Name"]?.InnerText, Convert.ToDouble(valueNode.InnerText, provider));
                                                        }
                                                    }
                                                }
                                                if (attributeNode.Name == "Attribute")
                                                {
                                                    if (attributeNode.Attributes["Name"]?.InnerText == "Height")
                                                    {
                                                        foreach (XmlNode valueNode in attributeNode.ChildNodes)
                                                        {
                                                            engineHeight.Add(elementNode.Attributes["Name"]?.InnerText, Convert.ToInt32(valueNode.InnerText));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    
                    // These defaults stay in place when the tags are absent or empty. A rotation of
                    // 0 then favours the slowest engine.
                    int rotation = 0;
                    double power = 0;
                    foreach (TaggedValue tav in elem.TaggedValues)
                    {
                        // Non-numeric text in either tag throws FormatException. Rotation parses
                        // with the current culture, while power uses the '.' provider.
                        if (tav.Name == "Speed max (rpm)" && tav.Value != "")
                        {
                            rotation = Convert.ToInt32(tav.Value);
                        }
                        if (tav.Name == "Power max (kW)" && tav.Value != "")
                        {
                            power = Convert.ToDouble(tav.Value, provider);
                        }
                    }

                    
                    // A power of 0 means the tag was missing, empty or zero, and then every engine
                    // stays a candidate. Otherwise, engines whose power exceeds the limit are removed
                    // from engineSpeed only. The power and height dictionaries keep them, which is
                    // harmless because lookups use the chosen key.
                    if (power != 0)
                    {
                        foreach (var tavpower in enginePower)
                        {
                            if (tavpower.Value > power)
                            {
                                engineSpeed.Remove(tavpower.Key);
                            }
                        }
                    }

                    // Engines are ranked by their distance from the requested speed. With speeds
                    // 1500 and 1800 and a request of 1700, the distances are 200 and 100, so the
                    // 1800 engine is chosen. On a tie, the entry enumerated first wins, because
                    // OrderBy is stable. If no engine remains, FirstOrDefault yields a default
                    // pair whose Key is null.
                    var item = engineSpeed.OrderBy(e => Math.Abs(e.Value - rotation)).FirstOrDefault();

                    Connector c = null;
                    // If several trace connectors exist, the last one enumerated is used.
                    foreach (Connector connector in elem.Connectors)
                    {
                        if (connector.Stereotype == "trace")
                        {
                            c = connector;
                        }
                    }

                    // The trace check runs before the candidate check, so a user missing both sees
                    // only the trace message. Neither path changes the model.
                    if (c == null)
                    {
                        MessageBox.Show("No trace to a target element found!");
                        return;
                    }
                    if (item.Key == null)
                    {
                        MessageBox.Show("No engine within the power limit found!");
                        return;
                    }

                    // SupplierID is the connector's target end, so the element traced to is the
                    // one overwritten, not the Functional Group itself.
                    Element e1 = Repository.GetElementByID(c.SupplierID);
                    e1.Name = item.Key;

                    TaggedValue modSpeedMax = e1.TaggedValues.GetByName("Speed max (rpm)");
                    // The target must already carry the three tags, because none are created here.
                    modSpeedMax.Value = engineSpeed[item.Key].ToString();
                    modSpeedMax.Update();
                    e1.TaggedValues.Refresh();

                    TaggedValue modPowerMax = e1.TaggedValues.GetByName("Power max (kW)");                    
                    // The chosen engine also needs a Power max entry, or the indexer throws
                    // KeyNotFoundException. Writing with provider keeps the '.' separator, so the
                    // value parses back the same way.
                    modPowerMax.Value = enginePower[item.Key].ToString(provider);
                    modPowerMax.Update();
                    e1.TaggedValues.Refresh();

                    TaggedValue modHeight = e1.TaggedValues.GetByName("Height");
                    // Height may be absent from the library. A missing entry makes the lookup
                    // throw, and the catch then writes "0".
                    try
                    {
                        modHeight.Value = engineHeight[item.Key].ToString();
                    }
                    catch
                    {
                        modHeight.Value = "0";
                    }
                    modHeight.Update();
                    e1.TaggedValues.Refresh();

                    // This persists the new name; the tag edits were already saved by their own
                    // Update calls.
                    e1.Update();
                }
            }
		}
	}
}

using System.Xml;

namespace BELMETRO.Common
{
    /// <summary>
    /// XML 操作 on the XML texts kept in sheet notes.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// The nodes of xml found by name: an element name gives every element of that name; a path
        /// (with '/' or a prefix) is an XPath, searched from anywhere when relative, with the
        /// document's own namespace prefixes bound. Empty xml gives an empty list.
        /// </summary>
        public static XmlNodeList GetNodeList(string xml, string name)
        {
            XmlDocument doc = new XmlDocument();
            if (string.IsNullOrEmpty(xml))
                return doc.ChildNodes;
            doc.LoadXml(xml);
            if (name.IndexOf('/') < 0 && name.IndexOf(':') < 0)
                return doc.GetElementsByTagName(name);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            foreach (XmlElement element in doc.GetElementsByTagName("*"))
            {
                foreach (XmlAttribute a in element.Attributes)
                {
                    if (a.Prefix == "xmlns" && ns.LookupNamespace(a.LocalName) == null)
                        ns.AddNamespace(a.LocalName, a.Value);
                }
            }
            return doc.SelectNodes(name.StartsWith("/") ? name : "//" + name, ns);
        }

        /// <summary>The attribute of the first element named nodeName, or "" when there is none.</summary>
        public static string ReadXML(string xml, string nodeName, string attributeName)
        {
            XmlNodeList nodes = GetNodeList(xml, nodeName);
            XmlElement element = nodes.Count > 0 ? nodes[0] as XmlElement : null;
            return element == null ? string.Empty : element.GetAttribute(attributeName);
        }

        /// <summary>Sets the attribute name on the first element carrying it, else the text of the first element so named.</summary>
        public static void UpdateNodeByXML(XmlDocument doc, string name, string value)
        {
            XmlElement element = doc.SelectSingleNode("//*[@" + name + "]") as XmlElement;
            if (element != null)
            {
                element.SetAttribute(name, value);
                return;
            }
            XmlNodeList nodes = doc.GetElementsByTagName(name);
            if (nodes.Count > 0)
                nodes[0].InnerText = value;
        }

        /// <summary>
        /// Sets attributeName on the first element nodeName, making that element first when missing:
        /// after the element afterName if there is one, else as the last child of the root.
        /// </summary>
        public static void InsertNode(XmlDocument doc, string nodeName, string afterName, string attributeName, string value)
        {
            XmlNodeList nodes = doc.GetElementsByTagName(nodeName);
            XmlElement element = nodes.Count > 0 ? (XmlElement)nodes[0] : null;
            if (element == null)
            {
                element = doc.CreateElement(nodeName);
                XmlNodeList after = doc.GetElementsByTagName(afterName);
                if (after.Count > 0 && after[0].ParentNode is XmlElement)
                    after[0].ParentNode.InsertAfter(element, after[0]);
                else
                    doc.DocumentElement.AppendChild(element);
            }
            element.SetAttribute(attributeName, value);
        }
    }
}

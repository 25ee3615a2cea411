/*
 * Builds a fixed XML skeleton and writes it to a file in the gb2312 encoding. Save nests
 * RtxMessage, then Dec, then DecHead and DecLists, with DecLists holding a single DecList.
 * AppendXmlNode adds the three leaf elements under DecList.
 */
using System.Text;
using System.Xml;

namespace Belsadex.Tssb
{
    public class BgdExport
    {
        private void AppendXmlNode(XmlDocument document, XmlElement parentNode, string name, string value)
        {
            XmlElement eleAppend = document.CreateElement(name);
            // A null value skips the text assignment, so the element is left with no text child.
            if (value != null) eleAppend.InnerText = value;
            parentNode.AppendChild(eleAppend);
        }

        public void Save(string xmlFileName)
        {
            XmlDocument xmlDocument = new XmlDocument();

            #region RtxMessage
            XmlElement rootNode = xmlDocument.CreateElement("RtxMessage");
            #endregion

            #region Dec
            XmlElement decNode = xmlDocument.CreateElement("Dec");
            #endregion
            #region DecHead
            XmlElement decHeadNode = xmlDocument.CreateElement("DecHead");
            #endregion
            #region DecLists
            XmlElement decListsNode = xmlDocument.CreateElement("DecLists");
            #region 重复部门节点
            XmlElement decListNode = xmlDocument.CreateElement("DecList");

            AppendXmlNode(xmlDocument, decListNode, "bgd_no", null);
            AppendXmlNode(xmlDocument, decListNode, "Hxd_no", "");
            AppendXmlNode(xmlDocument, decListNode, "tsswjgDm", null);
            
            decListsNode.AppendChild(decListNode);
            #endregion
            #endregion
            // DecHead is appended before DecLists, so it comes first under Dec. It is written with
            // no children.
            decNode.AppendChild(decHeadNode);
            decNode.AppendChild(decListsNode);
            rootNode.AppendChild(decNode);
            xmlDocument.AppendChild(rootNode);

            // Disposing the writer at the end of the using block flushes and closes the file.
            using (XmlTextWriter xtw = new XmlTextWriter(xmlFileName, Encoding.GetEncoding("gb2312")))
            {
                xmlDocument.Save(xtw);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using AlveRex.MDMProtocol;
using AlveRex.MDMExceptions;
using AlveRex.LogUtilities;
using AlveRex.MDMDatabase;

namespace AlveRex.MDMComposer
{
    /*
     * WBXML Composer composes XML messages into WBXML. It will fail if passed
     * XML that is not based on a WBXML dictionary.
     */
    public class WBXMLComposer
    {
        #region Constants
        

        // The encoding type of the WBXML coding
        private const string ENCODING_TYPE = "UTF-8";

        // Token for an element with content
        private const byte TAG_WITH_CONTENT = (byte)0x40;

        // Token for the end of an element
        private const byte END_OF_ELEMENT = (byte)0x01;

        // Token for switching code page
        private const byte SWITCH_PAGE = (byte)0x00;

        // Token for the end of a string
        private const byte END_OF_TEXT = (byte)0x00;

        // The version number of WBXML that we support
        private const byte WBXML_VERSION = (byte)0x03;

        // A code that represents the public identifier
        private const byte PUBLIC_IDENTIFIER = (byte)0x01;

        // Encoding of charset as integer. UTF-8 is 106
        private const byte CHARSET_ENCODING = (byte)0x6A;

        // Length of string table, we don't support a string table, so it's zero
        private const byte STRING_TABLE_LENGTH = (byte)0x00;

        #endregion

        #region Tokens
        // A tag followed by content
        private const byte STR_I = (byte)0x03;
        #endregion
        #region Instance

        /// <summary>
        /// Static, so the protocol version and the current page are shared by every composer
        /// instance.
        /// </summary>
        private static string protocolVersion;
        public WBXMLComposer(string protocolVer)
        {

            protocolVersion = protocolVer;

        }

        /// <summary>
        /// Encodes the XML in xml as WBXML, starting on code page pageIndex. Malformed XML throws
        /// from LoadXml. Failures after that, an unknown tag or page among them, are logged and
        /// thrown on.
        /// </summary>
        public byte[] Compose(int pageIndex, String xml)
        {
            byte[] bytes = null;

            List<byte> output = null;

            System.Xml.XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            try
            {

                output = new List<byte>();

                // Tag tokens are looked up in the current page. HandleNode changes it when it
                // meets a page switch.
                page = MDMPages.getPageByNumber(pageIndex, protocolVersion); 
                // Header bytes: version 0x03, public id 0x01, charset 0x6A and an empty string
                // table. So a page-13 document starts 03 01 6A 00 00 0D.
                output.Add(WBXML_VERSION);
                output.Add(PUBLIC_IDENTIFIER);
                output.Add(CHARSET_ENCODING);
                output.Add(STRING_TABLE_LENGTH);
                // The decoder starts on page 0, so a switch is written only for another page.
                if (pageIndex != 0)
                {
                    output.Add(SWITCH_PAGE);
                    output.Add((byte)pageIndex);
                }

                // Encoding starts at the document element, so the XML declaration and any comments
                // around the root are not written.
                HandleNode(output, xmlDoc.DocumentElement);

                bytes = output.ToArray();
                output.Clear();

            }
            catch (Exception ex) 
            {
                Logging.logException(ex, "WBXMLComposer.Compose()");
                throw;
            }
            finally
            {
                xmlDoc = null; 
                page = null;
            }

            return bytes;

        }

        #endregion

        #region Handle Node 
        /// <summary>
        /// Writes one node and all of its children, recursively.
        /// </summary>
        private void HandleNode(List<byte> bytes, System.Xml.XmlNode node)
        {
            if (node.NodeType == System.Xml.XmlNodeType.Text)
            {
                String value = node.Value;
                if ( value != null)
                {
                    // STR_I, then the UTF-8 text, then a 0x00 terminator. Text that contains a NUL
                    // would cut the string short on decode.
                    bytes.Add(STR_I); // literal with an escape seq, hmmm
                    bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(value));
                    bytes.Add(END_OF_TEXT);
                }
            }
            else
            {
                string tag = node.Name;
                // handle page switch
                if (tag.Equals("MDM-Switch-Page"))
                {
                    // An element named MDM-Switch-Page writes a page switch instead of a tag.
                    // Later tags are looked up in the new page.
                    int pageNumber = Int32.Parse(node.InnerText);
                    page = MDMPages.getPageByNumber(pageNumber, protocolVersion);
                    bytes.Add(SWITCH_PAGE);
                    bytes.Add((byte)pageNumber);
                }
                else
                {
                    XmlNodeList children = node.ChildNodes;
                    int childCount = children.Count;
                    if (childCount > 0) // make sure it's got subelements
                    {
                        // The low bits hold the tag token and 0x40 marks that content follows. For
                        // example, token 0x05 with children is written as 0x45, and the children
                        // end with 0x01.
                        bytes.Add((byte)(page.getIndexByTag(tag) | TAG_WITH_CONTENT));

                        for (int i = 0; i < childCount; i++)
                        {
                            HandleNode(bytes, children.Item(i));

                        }
                        bytes.Add(END_OF_ELEMENT);

                    }
                    else
                    {

                        // A childless element is written as the bare token, with no end marker.
                        bytes.Add(((byte)(page.getIndexByTag(tag))));
                    }
                }
            }
        }
        #endregion

        #region Instance Variables
        static MDMProtocol.WBXMLPage page = null;
        #endregion
    }


}

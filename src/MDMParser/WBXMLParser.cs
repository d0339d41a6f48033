using System;
using System.IO;
using System.Text;
using System.Xml;

using AlveRex.MDMProtocol;
using AlveRex.MDMExceptions;

namespace AlveRex.MDMParser
{
    /*
     * WBXML Parser turns a WBXML document, as WBXMLComposer writes it, back into XML text.
     * Tags are looked up in the MDMPages tables; the decoder starts on page 0.
     */
    public class WBXMLParser
    {
        #region Tokens
        private const byte SWITCH_PAGE = (byte)0x00;
        private const byte END_OF_ELEMENT = (byte)0x01;
        private const byte STR_I = (byte)0x03;
        private const byte TAG_WITH_CONTENT = (byte)0x40;
        private const byte TAG_WITH_ATTRIBUTES = (byte)0x80;
        private const byte TAG_MASK = (byte)0x3F;
        #endregion

        private string protocolVersion;
        private byte[] document;
        private int position;

        public WBXMLParser(string protocolVer)
        {
            protocolVersion = protocolVer;
        }

        /// <summary>
        /// Returns the document as XML text: an element per tag, an empty element for a tag token
        /// without content, and escaped text. A body that is null, truncated or holds tokens this
        /// parser does not read throws ParserException; an unknown page or tag throws
        /// InvalidPageException or InvalidTagException.
        /// </summary>
        public string Parse(byte[] WBXMLDocument)
        {
            if (WBXMLDocument == null)
            {
                throw new ParserException("No WBXML document to parse.");
            }
            document = WBXMLDocument;
            position = 0;

            // Header: version, public identifier, charset and string table length, the last three
            // as multi-byte integers. The string table, if any, is skipped.
            ReadByte();
            ReadMultiByteInt();
            ReadMultiByteInt();
            int stringTableLength = ReadMultiByteInt();
            position += stringTableLength;

            WBXMLPage page = MDMPages.getPageByNumber(0, protocolVersion);
            StringBuilder output = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter writer = XmlWriter.Create(output, settings))
            {
                int depth = 0;
                bool rootStarted = false;
                while (!rootStarted || depth > 0)
                {
                    byte token = ReadByte();
                    if (token == SWITCH_PAGE)
                    {
                        page = MDMPages.getPageByNumber(ReadByte(), protocolVersion);
                    }
                    else if (token == END_OF_ELEMENT)
                    {
                        if (depth == 0)
                        {
                            throw new ParserException("End of element outside of any element at " + position);
                        }
                        writer.WriteEndElement();
                        depth--;
                    }
                    else if (token == STR_I)
                    {
                        if (depth == 0)
                        {
                            throw new ParserException("Text outside of any element at " + position);
                        }
                        writer.WriteString(ReadInlineString());
                    }
                    else if ((token & TAG_WITH_ATTRIBUTES) != 0)
                    {
                        throw new ParserException("Attributes are not supported, token " + token);
                    }
                    else
                    {
                        writer.WriteStartElement(page.getTagByIndex(token & TAG_MASK));
                        rootStarted = true;
                        if ((token & TAG_WITH_CONTENT) != 0)
                        {
                            depth++;
                        }
                        else
                        {
                            writer.WriteEndElement();
                        }
                    }
                }

                if (position != document.Length)
                {
                    throw new ParserException("Data after the end of the document at " + position);
                }
                writer.Flush();
            }
            return output.ToString();
        }

        private byte ReadByte()
        {
            if (position >= document.Length)
            {
                throw new ParserException("Unexpected end of the WBXML document.");
            }
            return document[position++];
        }

        private int ReadMultiByteInt()
        {
            int value = 0;
            byte b;
            do
            {
                b = ReadByte();
                value = (value << 7) | (b & 0x7F);
            }
            while ((b & 0x80) != 0);
            return value;
        }

        private string ReadInlineString()
        {
            int start = position;
            while (ReadByte() != 0x00)
            {
            }
            return Encoding.UTF8.GetString(document, start, position - 1 - start);
        }
    }
}

/*
 * Decodes a WBXML GetAppList reply to XML text and fills _apps with one ApplicationsContainer per
 * named App record. Parse checks the GetAppList and Status opening and skips the status text.
 * ReadElementApp then walks the remaining nodes, copying known child elements into the current
 * record. Records accumulate in _apps across calls on the same instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using AlveRex.MDMDatabase;


namespace AlveRex.MDMParser
{
    public class GetAppListParser
    {
        /// <summary>
        /// Nothing clears this list, so repeated Parse calls on one instance append to it.
        /// </summary>
        public List<ApplicationsContainer> _apps = new List<AlveRex.MDMDatabase.ApplicationsContainer>();

        public void Parse(byte[] WBXMLDocument)
        {
            WBXMLParser r = new WBXMLParser(AlveRex.MDMDatabase.DBUtilities.getProtocolVersion());
            string output = r.Parse(WBXMLDocument);
            {
                using (StringReader sReader = new StringReader(output))
                using (XmlReader reader = XmlReader.Create(sReader))
                {

                    // The two ReadStartElement calls require GetAppList and then Status, in that
                    // order. A mismatch throws an XmlException, which is not caught in this
                    // method.
                    reader.Read();
                    reader.ReadStartElement("GetAppList");
                    reader.ReadStartElement("Status");
                    // The status text is read and discarded. The following Read moves past the
                    // Status end tag to the first node that ReadElementApp inspects.
                    reader.ReadString();
                    reader.Read();

                    ReadElementApp(reader);
                    reader.Close();

                }
            }
        }

        /// <summary>
        /// Any exception, such as a non-numeric Size, is logged and stops the walk. Records already
        /// added to _apps stay there, and the record in progress is dropped.
        /// </summary>
        private void ReadElementApp(XmlReader reader)
        {
            try
            {
                AlveRex.MDMDatabase.ApplicationsContainer _app = new ApplicationsContainer();

                do
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        AlveRex.LogUtilities.Logging.logString(
                            "GetAppListParser.ReadElementApp Name *** ", reader.Name);
                        if (reader.Name == "App")
                        {
                            // An App start tag closes the previous record, which is stored only if
                            // it has a name. For example, App, Id, Name, App stores the first
                            // record when the second App tag arrives.
                            if (_app._appName.Length > 0)
                            {
                                _apps.Add(_app);
                                _app = new ApplicationsContainer();
                            }

                        }
                        else if (reader.Name == "Id")
                        {
                            // ReadString leaves the reader on the end tag, and the loop's Read
                            // then moves on to the next node.
                            _app._appId = reader.ReadString();
                        }
                        else if (reader.Name == "Name")
                        {
                            _app._appName = reader.ReadString();
                        }
                        else if (reader.Name == "Icon")
                        {
                            _app._icon = reader.ReadString();
                        }
                        else if (reader.Name == "Size")
                        {
                            // int.Parse throws on empty or non-numeric text. The catch below then
                            // ends parsing.
                            _app._size = int.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "Link")
                        {
                            _app._link = reader.ReadString();
                        }
                        else if (reader.Name == "Description")
                        {
                            _app._description = reader.ReadString();
                        }
                        else if (reader.Name == "Version")
                        {
                            _app._version = reader.ReadString();
                        }
                    }
                }
                while (reader.Read());
                // The record still open when the document ends is the last App, and it is stored
                // only if it has a name, so a reply without App elements gives an empty list.
                if (_app._appName.Length > 0)
                {
                    _apps.Add(_app);
                }
            }
            catch (Exception e)
            {
                AlveRex.LogUtilities.Logging.logException(
                    e, "GetAppListParser.ReadElementApp");
            }

        }
       
    
    }
}

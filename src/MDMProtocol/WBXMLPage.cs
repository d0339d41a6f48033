using System;
using AlveRex.MDMExceptions;

namespace AlveRex.MDMProtocol
{
    /// <summary>
    /// One WBXML code page: the tag names indexed by their token, as the tables in MDMPages list them.
    /// </summary>
    public class WBXMLPage
    {
        private readonly String[] tags;

        public WBXMLPage(String[] tags)
        {
            this.tags = tags;
        }

        /// <summary>
        /// The token of a tag name; a name that is not on this page throws InvalidTagException.
        /// </summary>
        public int getIndexByTag(String tag)
        {
            int index = Array.IndexOf(tags, tag);
            if (tag == null || index < 0)
            {
                throw new InvalidTagException("Tag not found on page: " + tag);
            }
            return index;
        }

        /// <summary>
        /// The tag name of a token; a token with no name on this page throws InvalidTagException.
        /// </summary>
        public String getTagByIndex(int index)
        {
            if (index < 0 || index >= tags.Length || tags[index] == null)
            {
                throw new InvalidTagException("Token not found on page: " + index);
            }
            return tags[index];
        }
    }
}

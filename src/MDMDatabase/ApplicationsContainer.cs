/*
 * Plain holder for one application's descriptive fields: public strings default to empty, and
 * _size starts at -1 until something assigns it.
 */
namespace AlveRex.MDMDatabase
{
    using AlveRex.MDMExceptions;
    using AlveRex.LogUtilities;

    public class ApplicationsContainer
    {
        public string _appName = "";
        public string _icon = "";
        public string _appId = "";
        public string _link = "";
        public string _description = "";
        public string _version = "";
        public int _size = -1;
    }
}

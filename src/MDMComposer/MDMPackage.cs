namespace AlveRex.MDMComposer
{
    public class MDMPackage
    {
        /// <summary>
        /// Package types by their WBXML code page (MDMPages).
        /// </summary>
        public enum Type
        {
            DeviceStatistics = AlveRex.MDMProtocol.MDMPages.DEVICE_STATISTICS_PAGE_NUMBER
        }
    }
}

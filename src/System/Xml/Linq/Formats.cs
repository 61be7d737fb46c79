/*
 * Holds custom date formats whose T and Z are copied literally, without converting to UTC.
 */
namespace System.Xml.Linq
{
    static class Formats
    {
        public const string XmlDate = "yyyy-MM-ddZ";

        public const string XmlDateTime = "yyyy-MM-ddTHH:mm:ssZ";
    }
}

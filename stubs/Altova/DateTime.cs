// Stands in for the outside runtime of the generated CAEX classes (xs:dateTime value type).
namespace Altova.Types
{
    /// <summary>
    /// An xs:dateTime value.
    /// </summary>
    public class DateTime
    {
        private readonly System.DateTime value;

        public DateTime(System.DateTime value)
        {
            this.value = value;
        }

        /// <summary>
        /// Returns the value; with <paramref name="correctTZ"/> a value that carries a UTC time zone
        /// is converted to local time.
        /// </summary>
        public System.DateTime GetDateTime(bool correctTZ)
        {
            return correctTZ && value.Kind == System.DateTimeKind.Utc ? value.ToLocalTime() : value;
        }

        public override string ToString()
        {
            return System.Xml.XmlConvert.ToString(value, System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
        }

        public static DateTime Parse(string text)
        {
            return new DateTime(System.Xml.XmlConvert.ToDateTime(text.Trim(), System.Xml.XmlDateTimeSerializationMode.RoundtripKind));
        }
    }
}

using System;
using System.Globalization;
using System.IO;
using System.Printing;
using System.Runtime.Serialization;
using System.Windows;

namespace LORRIRIA.Printing
{
    /// <summary>
    /// How a report prints: the print ticket (page size, orientation) and the page margins. The
    /// ticket is not serializable, so it is stored as its XML.
    /// </summary>
    [Serializable]
    public class PrintOptions : ISerializable
    {
        /// <summary>A4 where the region is metric, else Letter; margins of half an inch.</summary>
        public PrintOptions()
        {
            PrintTicket = new PrintTicket
            {
                PageMediaSize = RegionInfo.CurrentRegion.IsMetric ? new PageMediaSize(PageMediaSizeName.ISOA4, 793.7, 1122.5) : new PageMediaSize(PageMediaSizeName.NorthAmericaLetter, 816, 1056)
            };
            Margin = new Thickness(48);
        }

        protected PrintOptions(SerializationInfo info, StreamingContext context)
        {
            using (var stream = new MemoryStream((byte[])info.GetValue("PrintTicket", typeof(byte[]))))
                PrintTicket = new PrintTicket(stream);
            Margin = new Thickness(info.GetDouble("MarginLeft"), info.GetDouble("MarginTop"), info.GetDouble("MarginRight"), info.GetDouble("MarginBottom"));
        }

        public PrintTicket PrintTicket { get; set; }

        public Thickness Margin { get; set; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("PrintTicket", PrintTicket.GetXmlStream().ToArray());
            info.AddValue("MarginLeft", Margin.Left);
            info.AddValue("MarginTop", Margin.Top);
            info.AddValue("MarginRight", Margin.Right);
            info.AddValue("MarginBottom", Margin.Bottom);
        }
    }
}

// Stand-in for MTControls.Helpers.XAMLtoHTML.HtmlFromXamlConverter (the maker's control library, not
// available): turns the XAML of a flow document into HTML, block by block and run by run, with
// bold, italic and underlined text, line breaks, lists and links.
using System.Net;
using System.Text;
using System.Xml;

namespace MTControls.Helpers.XAMLtoHTML
{
    public static class HtmlFromXamlConverter
    {
        public static string ConvertXamlToHtml(string xaml)
        {
            var html = new StringBuilder("<html><body>");
            using (var reader = XmlReader.Create(new System.IO.StringReader(xaml)))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string tag = HtmlTag(reader.LocalName);
                        if (tag == null)
                            continue;
                        html.Append('<').Append(tag);
                        if (tag == "a" && reader.GetAttribute("NavigateUri") != null)
                            html.Append(" href=\"").Append(WebUtility.HtmlEncode(reader.GetAttribute("NavigateUri"))).Append('"');
                        html.Append(reader.IsEmptyElement && tag != "br" ? "></" + tag + ">" : ">");
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        string tag = HtmlTag(reader.LocalName);
                        if (tag != null && tag != "br")
                            html.Append("</").Append(tag).Append('>');
                    }
                    else if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.SignificantWhitespace || reader.NodeType == XmlNodeType.Whitespace)
                    {
                        html.Append(WebUtility.HtmlEncode(reader.Value));
                    }
                }
            }
            return html.Append("</body></html>").ToString();
        }

        /// <summary>The HTML element of a flow document element; null for those that add none.</summary>
        private static string HtmlTag(string xamlElement)
        {
            switch (xamlElement)
            {
                case "Section": return "div";
                case "Paragraph": return "p";
                case "Run":
                case "Span": return "span";
                case "Bold": return "b";
                case "Italic": return "i";
                case "Underline": return "u";
                case "LineBreak": return "br";
                case "Hyperlink": return "a";
                case "List": return "ul";
                case "ListItem": return "li";
                case "Table": return "table";
                case "TableRow": return "tr";
                case "TableCell": return "td";
                default: return null;
            }
        }
    }
}

/*
 * Describes one report column: its name, heading, optional string format and converter, and how to
 * read the column's value from each source item. GetValues uses the supplied fetcher delegate when
 * there is one. Otherwise it resolves Name against each item through a BindingEvaluator. The
 * shorter constructors chain to the six-argument one and pass null for the parts they omit.
 */
using LORRIRIA.Helper_Classes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace LORRIRIA.Reports.Grid
{
    public class PropertyDescription
    {
        /// <summary>
        /// Each description gets its own evaluator, which is reused for every item in GetValues.
        /// </summary>
        private BindingEvaluator _eval = new BindingEvaluator();

        public PropertyDescription(string name, string heading, Func<object, object> fetcher)
            : this(name, heading, fetcher, null, null, null)
        {
        }

        public PropertyDescription(string name, string heading, Func<object, object> fetcher, string stringFormat, System.Windows.Data.IValueConverter converter)
            : this(name, heading, fetcher, stringFormat, converter, null)
        {
        }

        public PropertyDescription(string name, string heading, Func<object, object> fetcher, string stringFormat, System.Windows.Data.IValueConverter converter, Object converterParameter)
        {
            Name = name;
            Heading = heading;
            StringFormat = stringFormat;
            PropertyFetcher = fetcher;
            Converter = converter;
            ConverterParameter = converterParameter;
        }

        public string Name { get; private set; }

        public string Heading { get; private set; }

        public IValueConverter Converter { get; private set; }

        public Object ConverterParameter { get; private set; }

        public string StringFormat { get; private set; }

        /// <summary>
        /// When this is null, GetValues reads values through the binding evaluator using Name.
        /// </summary>
        public Func<object, object> PropertyFetcher { get; private set; }

        public IEnumerable<object> GetValues(IEnumerable source)
        {
            if (PropertyFetcher != null)
            {
                // ToList reads every value now, not lazily on later enumeration, and keeps the
                // source's order. A null source makes Cast throw.
                return source.Cast<object>().Select(o => PropertyFetcher(o)).ToList();
            }
            else
            {
                // Name is handed to the evaluator as the path to read on each item.
                return source.Cast<object>().Select(o => _eval.GetValue(o, Name)).ToList();
            }
        }
    }
}

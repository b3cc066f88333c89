namespace LORRIRIA.PrivateLabel
{
    /// <summary>
    /// Helper class to represent an address.
    /// </summary>
    public class Address
    {
        #region Public Members

        /// <summary>
        /// Gets the address1.
        /// </summary>
        /// <value>
        /// The address1.
        /// </value>
        public string Address1 { get; private set; }
        /// <summary>
        /// Gets the address2.
        /// </summary>
        /// <value>
        /// The address2.
        /// </value>
        public string Address2 { get; private set; }
        /// <summary>
        /// Gets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        public string City { get; private set; }
        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public string State { get; private set; }
        /// <summary>
        /// Gets the country.
        /// </summary>
        /// <value>
        /// The country.
        /// </value>
        public string Country { get; private set; }
        /// <summary>
        /// Gets the zip.
        /// </summary>
        /// <value>
        /// The zip.
        /// </value>
        public string Zip { get; private set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Empty or null parts are left out with their separators, so an all-empty address
            // gives an empty string.
            string retVal = string.Empty;
            bool isCity = !string.IsNullOrEmpty(City);
            bool isState = !string.IsNullOrEmpty(State);
            bool isZip = !string.IsNullOrEmpty(Zip);

            if (!string.IsNullOrEmpty(Address1))
            {
                // The verbatim literal holds the file's own line break, so the newline sequence
                // depends on how this source file is saved.
                retVal = retVal + Address1 + @"
";
            }
            if (!string.IsNullOrEmpty(Address2))
            {
                retVal = retVal + Address2 + @"
";
            }

            if (isCity)
            {
                retVal += City;
            }
            // The comma goes in only when both city and state are present; for example
            // "Springfield", "IL", "62701" gives "Springfield, IL 62701".
            if (isCity && isState)
            {
                retVal += ", ";
            }
            if (isState)
            {
                retVal += State;
            }

            // The zip always gets a leading space, so a zip alone gives " 62701".
            if (isZip)
            {
                retVal = retVal + " " + Zip;
            }
            // The city line ends with a break only if it has some content; country is last with no
            // trailing break.
            if (isCity || isState || isZip)
            {
                retVal += @"
";
            }

            if (!string.IsNullOrEmpty(Country))
            {
                retVal += Country;
            }

            return retVal;
        }

        #endregion Public Members
    }
}

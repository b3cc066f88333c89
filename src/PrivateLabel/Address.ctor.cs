namespace LORRIRIA.PrivateLabel
{
    public partial class Address
    {
        public Address(string address1, string address2, string city, string state, string zip, string country)
        {
            Address1 = address1;
            Address2 = address2;
            City = city;
            State = state;
            Zip = zip;
            Country = country;
        }
    }
}

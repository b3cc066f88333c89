namespace LORRIRIA.Database { public partial class MTDBEntities { public MTDBEntities() : base("name=MTDBEntities") { } } }

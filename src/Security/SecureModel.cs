using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using LORRIRIA.Security;

// The entity classes of this assembly and the relationships between them.
[assembly: EdmSchema]
[assembly: EdmRelationship("SecureModel", "FK_User_0", "Group", RelationshipMultiplicity.One, typeof(Group), "User", RelationshipMultiplicity.Many, typeof(User), true)]

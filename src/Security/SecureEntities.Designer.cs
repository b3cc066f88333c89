using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;

namespace LORRIRIA.Security
{
	public class SecureEntities : ObjectContext
	{
		public SecureEntities()
			: base(SecurityDatabase.SecureConnection(), "SecureEntities")
		{
		}

		private ObjectSet<Group> _Groups;

		private ObjectSet<User> _Users;

		private ObjectSet<Property> _Properties;

		public ObjectSet<Group> Groups
		{
			get
			{
				if (this._Groups == null)
				{
					this._Groups = base.CreateObjectSet<Group>(StringLookup.A(1974622372));
				}
				return this._Groups;
			}
		}

		public ObjectSet<User> Users
		{
			get
			{
				if (this._Users == null)
				{
					this._Users = base.CreateObjectSet<User>(StringLookup.A(1974627438));
				}
				return this._Users;
			}
		}

		public ObjectSet<Property> Properties
		{
			get
			{
				if (this._Properties == null)
				{
					this._Properties = base.CreateObjectSet<Property>(StringLookup.A(1974725151));
				}
				return this._Properties;
			}
		}

		public void AddToGroups(Group group)
		{
			base.AddObject(StringLookup.A(1974622372), group);
		}

		public void AddToUsers(User user)
		{
			base.AddObject(StringLookup.A(1974627438), user);
		}

		public void AddToProperties(Property property)
		{
			base.AddObject(StringLookup.A(1974725151), property);
		}
	}
}

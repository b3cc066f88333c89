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
					this._Groups = base.CreateObjectSet<Group>();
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
					this._Users = base.CreateObjectSet<User>();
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
					this._Properties = base.CreateObjectSet<Property>();
				}
				return this._Properties;
			}
		}

		public void AddToGroups(Group group)
		{
			this.Groups.AddObject(group);
		}

		public void AddToUsers(User user)
		{
			this.Users.AddObject(user);
		}

		public void AddToProperties(Property property)
		{
			this.Properties.AddObject(property);
		}
	}
}

/*
 * Database row for a User that stores its Name and supplies the shared User JSON serializer.
 */
using Model = VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage.DbModel {
	public class DbUser : DbEntity<Model.User> {
		public string Name { get; set; }

		public DbUser() : base() { }

		public DbUser(Model.User user) : base(user) { }

		protected override void InternalInitFromEntity(Model.User user) {
			Name = user.Name;
		}
		public override Model.BaseJsonSerializer<Model.User> GetSerializer() {
			return Model.UserJsonSerializer.Instance;
		}
	}
}

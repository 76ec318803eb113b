/*
 * Stores an OrganisationList as a SQLite row whose Name and Type columns are copied from the list,
 * while the base DbEntity keeps the whole list as compressed JSON and rebuilds it in GetEntity.
 */
using System;

using VelteVik.Data.Storage.Model;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbOrganisationList : DbEntity<OrganisationList> {
		public string Name { get; set; }

		public OrganisationListType Type { get; set; }

		public DbOrganisationList() { }

		public DbOrganisationList(OrganisationList organisationList) : base(organisationList) { }

		protected override void InternalInitFromEntity(OrganisationList organisationList) {
			Name = organisationList.Name;

			Type = organisationList.Type;
		}

		public override BaseJsonSerializer<OrganisationList> GetSerializer() {
			return OrganisationListJsonSerializer.Instance;
		}
	}
}
#pragma warning restore 1591

/*
 * Database row for a Company that adds its Name to the fields the DbEntity base handles, and
 * supplies the shared Company JSON serializer.
 */
using Model = VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage.DbModel {
    public class DbCompany : DbEntity<Model.Company> {
        public string Name { get; set; }

        public DbCompany() : base() { }

        public DbCompany(Model.Company company) : base(company) { }

        protected override void InternalInitFromEntity(Model.Company company) {
            Name = company.Name;
        }
        public override Model.BaseJsonSerializer<Model.Company> GetSerializer() {
            return Model.CompanyJsonSerializer.Instance;
        }
    }
}

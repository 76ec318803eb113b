/*
 * Stores a ProjectList as a SQLite row, copying its project id and StandardProjectListId into
 * columns; the base DbEntity holds the whole list as compressed JSON and restores it through
 * ProjectListJsonSerializer.
 */
using VelteVik.Data.Storage.Model;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbProjectList : DbEntity<ProjectList> {
		public int ProjectId { get; set; }

		public int StandardProjectListId { get; set; }

		public DbProjectList() { }

		public DbProjectList(ProjectList projectList) : base(projectList) { }

		protected override void InternalInitFromEntity(ProjectList projectList) {
			ProjectId = projectList.ProjectId;

			StandardProjectListId = projectList.StandardProjectListId;
		}

		public override BaseJsonSerializer<ProjectList> GetSerializer() {
			return ProjectListJsonSerializer.Instance;
		}
	}
}
#pragma warning restore 1591

/*
 * Holds a form entity and keeps its summary approval properties in step with its template's
 * approval sections. When a transaction is created or applied, UpdateApprovalState reads the
 * template's approval sections once per template id and caches their field ids in a static
 * dictionary. It then copies the status and user ids from the last section whose status has moved
 * past not submitted. Creation also opens a draft once an approval has started, and ReKeyOverride
 * puts the status back to Draft.
 */
using System;

using Newtonsoft.Json;
using System.Collections.Generic;
using VelteVik.Common;
using System.Linq;
using VelteVik.Data.Extensions;

using VelteVik.Data.Storage.DbModel;

namespace VelteVik.Data.Storage.Model {
	[Display("Form")]
	public class Form : FormBase<Form, DbForm>, IHandleTransactionApplied, IPreCreateTransaction
	{
		[JsonProperty("status")]
		public FormStatus Status {
			get;
			set;
		}

		[JsonIgnore]
		public override string StatusText => Status.ToDisplayString();

		[JsonIgnore]
		public override bool IsDraft => this.Status == FormStatus.Draft;

		/// <summary>
		/// Shared by every Form instance. Once a template's section list is stored, later forms
		/// with that TemplateId reuse it without reading the template again.
		/// </summary>
		static Dictionary<int, List<ApprovalInfo>> TemplateIdToApprovalInfo = new Dictionary<int, List<ApprovalInfo>>();

		private string _approvalStatus = null;
		[JsonProperty("approval_status")]
		public string ApprovalStatus {
			get { return _approvalStatus; }
			// Stored lower-case so it lines up with ApprovalStatusStrings.
			set { _approvalStatus = value?.ToLowerInvariant(); }
		}

		/// <summary>
		/// Maps each enum member to its lower-cased name, for example NOT_SUBMITTED to
		/// "not_submitted".
		/// </summary>
		static Dictionary<ApprovalStatuses, string> ApprovalStatusStrings = Enum.GetValues(typeof(ApprovalStatuses)).OfType<ApprovalStatuses>()
			.ToDictionary(item => item, item => Enum.GetName(typeof(ApprovalStatuses), item).ToLowerInvariant());

		class ApprovalInfo {
			public int SectionId { get; set; }
			public int StatusId { get; set; }
			public int ApproverId { get; set; }
			public int RequesterId { get; set; }

			public ApprovalInfo(TemplateSection approvalSection) {
				this.SectionId = approvalSection.Id;

				var allFields = approvalSection.Fields.GetItems();
				// First throws when the section has no field of the given type, so each approval
				// section must hold a status field, an approver field and a requester field.
				this.StatusId = allFields.First(item => item.FieldType == FieldBase.FieldTypes.FT_APPROVAL_STATUS).Id;
				this.ApproverId = allFields.First(item => item.FieldType == FieldBase.FieldTypes.FT_APPROVAL_APPROVER).Id;
				this.RequesterId = allFields.First(item => item.FieldType == FieldBase.FieldTypes.FT_APPROVAL_REQUESTER).Id;
			}

			public bool IsActive(Form form) {
				// A missing status value counts as not submitted, so a section is active only once
				// its status holds some other value.
				string statusValue = form.GetFieldValue(field => field.FieldId == this.StatusId) ?? string.Empty;
				return !form.IsApprovalStatus(statusValue, ApprovalStatuses.NOT_SUBMITTED);
			}
		}

		[JsonProperty("approval_approver_id")]
		public int? ApprovalApproverUserId { get; set; }

		[JsonProperty("approval_requester_id")]
		public int? ApprovalRequesterUserId { get; set; }

		public override EntityRootTypeCode GetTypeCode() {
			return EntityRootTypeCode.Form;
		}

		protected override void ReKeyOverride() {
			this.Status = FormStatus.Draft;
			base.ReKeyOverride();
		}

		protected override LazyEntityRootBindBase<Form, DbForm> GetLazyEntityRootBinder() => FormLazyEntityRootBind.Instance;

		public bool IsApprovalStatus(ApprovalStatuses expected) {
			return this.IsApprovalStatus(this.ApprovalStatus, expected);
		}

		public bool IsApprovalStatus(string actual, ApprovalStatuses expected) {
			// Blank means nothing has been submitted, so it equals only NOT_SUBMITTED. Otherwise
			// case is ignored, so "Not_Submitted" matches NOT_SUBMITTED.
			if (String.IsNullOrWhiteSpace(actual)) {
				return expected == ApprovalStatuses.NOT_SUBMITTED;
			}

			return (actual?.ToLowerInvariant() == ApprovalStatusStrings[expected]);
		}

		void IPreCreateTransaction.PreCreateTransaction(
			StateContainerBase state
		) {
			UpdateApprovalState(state);

			// Runs after UpdateApprovalState because it reads the ApprovalStatus that call just
			// set. A null status counts as not submitted and leaves a draft as it is.
			if (!this.IsApprovalStatus(ApprovalStatuses.NOT_SUBMITTED) && Status == FormStatus.Draft)
				this.Status = FormStatus.Open;
		}

		private void UpdateApprovalState(StateContainerBase state) {
			List<ApprovalInfo> approvalInfos;
			if (!TemplateIdToApprovalInfo.TryGetValue(this.TemplateId, out approvalInfos)) {
				var cscState = (state as ProjectStateContainer)?.CoreStateContainer;
				var template = cscState?.GetTemplates()?.FirstOrDefault(item => item.Id == this.TemplateId);
				// When the template is not found, nothing is cached, approvalInfos stays null and
				// the approval properties are cleared below.
				if (template != null) {
					template.Materialize();
					TemplateIdToApprovalInfo[this.TemplateId] = approvalInfos = template.Sections
						.GetItems()
						.Where(section => section.SectionType == TemplateSection.SectionTypes.ST_APPROVAL)
						.OrderBy(section => section.Order)
						.Select(section => new ApprovalInfo(section))
						.ToList();
					template.Dematerialize();
				}
			}

			// Sections are in ascending Order, so this takes the active one placed last. With
			// statuses "approved", blank and "not_submitted" in sections 1 to 3, section 1
			// supplies the values.
			ApprovalInfo lastActiveApprovalInfo = approvalInfos?.LastOrDefault(item => item.IsActive(this));
			if (lastActiveApprovalInfo != null) {
				this.ApprovalStatus = this.GetFieldValue(field => field.FieldId == lastActiveApprovalInfo.StatusId);
				this.ApprovalApproverUserId = this.GetField(field => field.FieldId == lastActiveApprovalInfo.ApproverId)?.UserId;
				this.ApprovalRequesterUserId = this.GetField(field => field.FieldId == lastActiveApprovalInfo.RequesterId)?.UserId;
			} else {
				this.ApprovalStatus = null;
				this.ApprovalApproverUserId = null;
				this.ApprovalRequesterUserId = null;
			}
		}

		void IHandleTransactionApplied.TransactionApplied(StateContainerBase state) {
			UpdateApprovalState(state);
			CopyWbsDetailsToForm(state);
			this.UpdateCustomFilterValues(state);
		}
	}
}

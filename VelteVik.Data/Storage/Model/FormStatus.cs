/*
 * Form statuses; NotUsed1 takes the value 2, which leaves Sent at 3.
 */
namespace VelteVik.Data.Storage.Model
{
	public enum FormStatus
	{
		Draft,
		Open,
		NotUsed1,
		Sent,
		Closed,
		Formalised,
		PendingSubmit,
	}
}

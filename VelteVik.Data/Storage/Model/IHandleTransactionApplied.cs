/*
 * Lets an object act on a StateContainerBase once a transaction is applied.
 */
namespace VelteVik.Data.Storage.Model
{
    public interface IHandleTransactionApplied
    {
        void TransactionApplied(StateContainerBase state);
    }
}

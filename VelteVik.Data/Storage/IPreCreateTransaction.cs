/*
 * Lets a type run code against a state container through PreCreateTransaction.
 */
namespace VelteVik.Data.Storage
{
    public interface IPreCreateTransaction
    {
        void PreCreateTransaction(StateContainerBase state);
    }
}

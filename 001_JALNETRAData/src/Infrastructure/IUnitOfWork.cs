/*
 * Exposes one parameterless Commit operation, shared across repositories.
 */
namespace JALNETRA.Data.Infrastructure
{
    public interface IUnitOfWork
    {
        void Commit();
    }
}

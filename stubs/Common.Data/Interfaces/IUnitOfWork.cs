// Stands in for the maker's Common.Data library: only what Common.Providers.Email uses.
namespace Common.Data.Interfaces
{
    /// <summary>
    /// Saves every change staged through the repositories.
    /// </summary>
    public interface IUnitOfWork
    {
        void Commit();
    }
}

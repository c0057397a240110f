// Stands in for the maker's Common.Data library: only what Common.Providers.Email uses.
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Common.Data.Interfaces
{
    /// <summary>
    /// The parts of an EF6 DbContext that GenericRepository uses; a DbContext implements them as it is.
    /// </summary>
    public interface IDbContext
    {
        DbSet<T> Set<T>() where T : class;
        DbEntityEntry<T> Entry<T>(T entity) where T : class;
    }
}

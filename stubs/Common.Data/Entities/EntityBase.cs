// Stands in for the maker's Common.Data library: only what Common.Providers.Email uses.
namespace Common.Data.Entities
{
    /// <summary>
    /// Base of every stored entity; Id is the key GenericRepository finds and deletes by.
    /// </summary>
    public abstract class EntityBase
    {
        public long Id { get; set; }
    }
}

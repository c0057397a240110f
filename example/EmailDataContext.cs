using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

using Common.Data.Interfaces;
using Common.Providers.Email.Entities;
using Common.Providers.Email.Intefaces.Data;

namespace Common.Providers.Email.Example
{
    /// <summary>
    /// The caller's side of the template store: an EF6 context on a SQLite file, which stands in for
    /// the caller's database server. Commit saves what the repository staged.
    /// </summary>
    public class EmailDataContext : DbContext, IEmailProviderDataContext, IUnitOfWork
    {
        public DbSet<EmailTemplate> EmailTemplates { get; set; }

        static EmailDataContext()
        {
            Database.SetInitializer<EmailDataContext>(null);
        }

        /// <summary>
        /// The SQLite provider creates no tables, so the one table is created here when missing.
        /// </summary>
        public EmailDataContext(string path)
            : base(new SQLiteConnection("Data Source=" + path), true)
        {
            Database.ExecuteSqlCommand("CREATE TABLE IF NOT EXISTS EmailTemplates (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Content TEXT)");
        }

        public void Commit()
        {
            SaveChanges();
        }
    }

    /// <summary>
    /// Registers SQLite with EF6 in code; EF6 finds it beside EmailDataContext.
    /// </summary>
    public class SQLiteConfiguration : DbConfiguration, IDbProviderFactoryResolver
    {
        public SQLiteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite.EF6", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(this);
        }

        /// <summary>
        /// A SQLiteConnection names no factory of its own; any other connection keeps its own.
        /// </summary>
        public DbProviderFactory ResolveProviderFactory(DbConnection connection)
        {
            return connection is SQLiteConnection ? SQLiteProviderFactory.Instance : DbProviderFactories.GetFactory(connection);
        }
    }
}

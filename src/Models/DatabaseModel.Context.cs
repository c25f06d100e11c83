/*
 * Entity Framework context that takes its connection string named Database1Entities from
 * configuration and exposes sets for comments, movies and users; OnModelCreating adds no extra
 * mapping.
 */
namespace SharedLayoutExample.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class Database1Entities : DbContext
    {
        public Database1Entities()
            : base("name=Database1Entities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }
    
        public DbSet<Comment> Comments { get; set; }
        public DbSet<movy> movies { get; set; }
        public DbSet<User> Users { get; set; }
    }
}

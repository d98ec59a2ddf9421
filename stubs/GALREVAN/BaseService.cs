// Stand-in for the maker's shared framework (GALREVAN.BaseService.*), which is not published.
using GALREVAN.BaseService.Entities;
using GALREVAN.BaseService.Entities.Enums;
using GALREVAN.Framework.Common.Configs;
using GALREVAN.Framework.Entities;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.BaseService.Entities.Enums
{
    public enum StatusEnums
    {
        Draft,
        Published,
        Archived
    }
}

namespace GALREVAN.BaseService.Entities
{
    /// <summary>
    /// One category record; Type tells which kind of category it is.
    /// </summary>
    public class BaseCategoryEntity : BaseEntity
    {
        public Guid Id { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public int? Order { get; set; }
        public bool IsActive { get; set; }
        public Guid? ParentId { get; set; }
        public StatusEnums? Status { get; set; }
        public List<LabelsObj> LabelsObjs { get; set; }
        public string ImageUrl { get; set; }
    }
}

namespace GALREVAN.BaseService.DB
{
    public class BaseServiceDbContext : DbContext
    {
        public BaseServiceDbContext(DbContextOptions<BaseServiceDbContext> options) : base(options)
        {
        }

        public DbSet<BaseCategoryEntity> BaseCategories { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<BaseCategoryEntity>().OwnsMany(x => x.LabelsObjs);
        }
    }
}

namespace GALREVAN.BaseService.DB.Configs
{
    /// <summary>
    /// Bound from the ConnectionStrings section.
    /// </summary>
    public class BaseServiceDBSettings : DBSettings
    {
    }
}

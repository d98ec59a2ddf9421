// Stand-in for the maker's shared framework (GALREVAN.BaseCategory.*, GALREVAN.BaseCategories.*),
// which is not published. The repository stores categories in BaseServiceDbContext through EF Core.
using GALREVAN.BaseCategories.Models;
using GALREVAN.BaseService.DB;
using GALREVAN.BaseService.Entities;
using GALREVAN.BaseService.Entities.Enums;
using GALREVAN.Framework.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.BaseCategories.Models
{
    /// <summary>
    /// Null values leave that filter out of the query.
    /// </summary>
    public class BaseCategoryQueryModel : PaginationRequest
    {
        public Guid? ParentId { get; set; }
        public StatusEnums? StatusObj { get; set; }
        public bool? IsActive { get; set; }

        public BaseCategoryQueryModel() : base(1, 10)
        {
        }
    }
}

namespace GALREVAN.BaseCategory.Business
{
    /// <summary>
    /// Every call sees only the categories of one application and one type.
    /// </summary>
    public interface IBaseCategoryRepository
    {
        Task<BaseCategoryEntity> FindAsync(Guid applicationId, string type, Guid id);
        Task<BaseCategoryEntity> FindByAliasAsync(Guid applicationId, string type, string code);
        Task<Pagination<BaseCategoryEntity>> GetAllAsync(Guid applicationId, string type, BaseCategoryQueryModel queryModel);
        Task<IEnumerable<BaseCategoryEntity>> ListAllAsync(Guid applicationId, string type);

        /// <summary>
        /// Adds the new entities (an empty Id gets a new one) and, when <paramref name="updateExisting"/>
        /// is set, updates those whose Id is stored. When <paramref name="removeMissing"/> is set, the
        /// stored entities that the list does not hold are removed.
        /// </summary>
        Task<IEnumerable<BaseCategoryEntity>> SaveAsync(Guid applicationId, string type,
            IEnumerable<BaseCategoryEntity> entities, bool removeMissing, bool updateExisting, Guid actorId);

        Task<BaseCategoryEntity> DeleteAsync(Guid applicationId, string type, Guid id, Guid actorId);
        Task<IEnumerable<BaseCategoryEntity>> DeleteManyAsync(Guid applicationId, string type, Guid[] ids, Guid actorId);
    }

    public class BaseCategoryRepository : IBaseCategoryRepository
    {
        private readonly BaseServiceDbContext _dbContext;

        public BaseCategoryRepository(BaseServiceDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        private IQueryable<BaseCategoryEntity> Query(Guid applicationId, string type)
        {
            return _dbContext.BaseCategories.Where(x => x.ApplicationId == applicationId && x.Type == type);
        }

        public Task<BaseCategoryEntity> FindAsync(Guid applicationId, string type, Guid id)
        {
            return Query(applicationId, type).FirstOrDefaultAsync(x => x.Id == id);
        }

        public Task<BaseCategoryEntity> FindByAliasAsync(Guid applicationId, string type, string code)
        {
            return Query(applicationId, type).FirstOrDefaultAsync(x => x.Code == code);
        }

        public async Task<Pagination<BaseCategoryEntity>> GetAllAsync(Guid applicationId, string type,
            BaseCategoryQueryModel queryModel)
        {
            var query = Query(applicationId, type);
            if (queryModel.ParentId != null) query = query.Where(x => x.ParentId == queryModel.ParentId);
            if (queryModel.StatusObj != null) query = query.Where(x => x.Status == queryModel.StatusObj);
            if (queryModel.IsActive != null) query = query.Where(x => x.IsActive == queryModel.IsActive);

            var total = await query.CountAsync();
            var content = await query.OrderBy(x => x.Order).ThenBy(x => x.Name)
                .Skip((queryModel.CurrentPage - 1) * queryModel.PageSize).Take(queryModel.PageSize).ToListAsync();
            return new Pagination<BaseCategoryEntity>(content, total, queryModel.CurrentPage, queryModel.PageSize);
        }

        public async Task<IEnumerable<BaseCategoryEntity>> ListAllAsync(Guid applicationId, string type)
        {
            return await Query(applicationId, type).OrderBy(x => x.Order).ThenBy(x => x.Name).ToListAsync();
        }

        public async Task<IEnumerable<BaseCategoryEntity>> SaveAsync(Guid applicationId, string type,
            IEnumerable<BaseCategoryEntity> entities, bool removeMissing, bool updateExisting, Guid actorId)
        {
            var now = DateTime.UtcNow;
            var listed = entities.ToList();
            var saved = new List<BaseCategoryEntity>();
            foreach (var entity in listed)
            {
                entity.ApplicationId = applicationId;
                entity.Type = type;
                entity.UpdatedBy = actorId;
                entity.UpdatedAt = now;
                var stored = entity.Id == Guid.Empty ? null : await FindAsync(applicationId, type, entity.Id);
                if (stored == null)
                {
                    if (entity.Id == Guid.Empty) entity.Id = Guid.NewGuid();
                    entity.CreatedBy = actorId;
                    entity.CreatedAt = now;
                    _dbContext.BaseCategories.Add(entity);
                    saved.Add(entity);
                }
                else if (updateExisting)
                {
                    entity.CreatedBy = stored.CreatedBy;
                    entity.CreatedAt = stored.CreatedAt;
                    _dbContext.Entry(stored).CurrentValues.SetValues(entity);
                    stored.LabelsObjs = entity.LabelsObjs;
                    saved.Add(stored);
                }
            }

            if (removeMissing)
            {
                var ids = listed.Select(x => x.Id).ToList();
                _dbContext.BaseCategories.RemoveRange(Query(applicationId, type).Where(x => !ids.Contains(x.Id)));
            }

            await _dbContext.SaveChangesAsync();
            return saved;
        }

        public async Task<BaseCategoryEntity> DeleteAsync(Guid applicationId, string type, Guid id, Guid actorId)
        {
            return (await DeleteManyAsync(applicationId, type, new[] { id }, actorId)).FirstOrDefault();
        }

        public async Task<IEnumerable<BaseCategoryEntity>> DeleteManyAsync(Guid applicationId, string type,
            Guid[] ids, Guid actorId)
        {
            var found = await Query(applicationId, type).Where(x => ids.Contains(x.Id)).ToListAsync();
            _dbContext.BaseCategories.RemoveRange(found);
            await _dbContext.SaveChangesAsync();
            return found;
        }
    }

    public static class BaseCategoryServiceCollectionExtensions
    {
        public static IServiceCollection RegisterBaseCategoryComponents(this IServiceCollection services,
            IConfiguration configuration)
        {
            return services.AddScoped<IBaseCategoryRepository, BaseCategoryRepository>();
        }
    }
}

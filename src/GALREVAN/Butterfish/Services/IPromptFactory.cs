using GALREVAN.BaseService.Entities;
using GALREVAN.Butterfish.Services.Models;
using GALREVAN.Framework.Common;

namespace GALREVAN.Butterfish.Services
{
    /// <summary>
    /// Service convert giữa PromptModel và CategoryEntity
    /// </summary>
    public interface IPromptFactory
    {
        /// <summary>
        /// Đổi CategoryEntity => PromptModel
        /// </summary>
        /// 
        /// <param name="categoryEntity">CategoryEntity cần convert</param>
        Task<PromptModel> ConvertEntityToPromptModel(BaseCategoryEntity categoryEntity);

        /// <summary>
        /// Đổi List&lt;CategoryEntity> => List&lt;PromptModel>
        /// </summary>
        /// 
        /// <param name="categoryEntities">List&lt;CategoryEntity> cần convert</param>
        Task<IEnumerable<PromptModel>> ConvertEntityToPromptModel(IEnumerable<BaseCategoryEntity> categoryEntities);

        /// <summary>
        /// Đổi Pagination&lt;CategoryEntity> => Pagination&lt;PromptModel> 
        /// </summary>
        /// 
        /// <param name="paged">Pagination&lt;CategoryEntity> cần convert</param>
        Task<Pagination<PromptModel>> ConvertEntityToPromptModel(Pagination<BaseCategoryEntity> paged);

        /// <summary>
        /// Đổi PromptModel => CategoryEntity
        /// </summary>
        /// 
        /// <param name="model">PromptModel cần convert</param>
        Task<BaseCategoryEntity> ConvertPromptModelToEntity(PromptModel model);

        /// <summary>
        /// Đổi List&lt;PromptModel> => List&lt;CategoryEntity>
        /// </summary>
        /// 
        /// <param name="models">List&lt;PromptModel> cần convert</param>
        Task<IEnumerable<BaseCategoryEntity>> ConvertPromptModelToEntity(IEnumerable<PromptModel> models);
    }
}

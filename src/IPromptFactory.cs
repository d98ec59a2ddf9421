/*
 * Conversions between stored base-category entities and PromptModel, with single, list and paged
 * overloads toward the model and single and list overloads back. All return tasks, so callers
 * await them the same way.
 */
using GALREVAN.BaseService.Entities;
using GALREVAN.Butterfish.Services.Models;
using GALREVAN.Framework.Common;

public interface IPromptFactory
{
    Task<PromptModel> ConvertEntityToPromptModel(BaseCategoryEntity categoryEntity);
    Task<IEnumerable<PromptModel>> ConvertEntityToPromptModel(IEnumerable<BaseCategoryEntity> categoryEntities);
    Task<Pagination<PromptModel>> ConvertEntityToPromptModel(Pagination<BaseCategoryEntity> paged);

    Task<BaseCategoryEntity> ConvertPromptModelToEntity(PromptModel model);
    Task<IEnumerable<BaseCategoryEntity>> ConvertPromptModelToEntity(IEnumerable<PromptModel> models);
}

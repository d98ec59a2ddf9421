/*
 * Maps between stored base-category entities and PromptModel with AutoMapperUtils, decrypting
 * Description on the way out and encrypting it on the way in. The single-item conversions do the
 * work. The list and page overloads call them one by one in order, so a page keeps its total,
 * current page and size while only its content is converted.
 */
using GALREVAN.BaseService.Entities;
using GALREVAN.Butterfish.Services.Helpers;
using GALREVAN.Butterfish.Services.Models;
using GALREVAN.Framework.Common;

namespace GALREVAN.Butterfish.Services.ModelFactories;

public class PromptFactory : IPromptFactory
{
    public const string PromptDescriptionKey = "promptDescription";
    public Task<PromptModel> ConvertEntityToPromptModel(BaseCategoryEntity categoryEntity)
    {
        var model = AutoMapperUtils.AutoMap<BaseCategoryEntity, PromptModel>(categoryEntity);
        // A null mapping is returned as is, so Decrypt only sees a real model.
        if (model == null) return Task.FromResult(model);
        // A stored description that is not Base64 text from Encrypt makes Decrypt throw
        // FormatException, which fails the whole read.
        model.Description = UnicodeEncryptor.Decrypt(model.Description);
        return Task.FromResult(model);
    }

    public async Task<IEnumerable<PromptModel>> ConvertEntityToPromptModel(
        IEnumerable<BaseCategoryEntity> categoryEntities)
    {
        var res = new List<PromptModel>();
        foreach (var entity in categoryEntities)
        {
            res.Add(await ConvertEntityToPromptModel(entity));
        }

        return res;
    }

    public async Task<Pagination<PromptModel>> ConvertEntityToPromptModel(Pagination<BaseCategoryEntity> paged)
    {
        return new Pagination<PromptModel>(await ConvertEntityToPromptModel(paged.Content), paged.TotalRecords,
            paged.CurrentPage, paged.PageSize);
    }

    public async Task<BaseCategoryEntity> ConvertPromptModelToEntity(PromptModel model)
    {
        await Task.Delay(0);
        var entity = AutoMapperUtils.AutoMap<PromptModel, BaseCategoryEntity>(model);
        // Type and DisplayName are overwritten whatever the model carried, so each saved entity
        // gets the prompt type and shows its Name.
        entity.Type = PromptConstants.PromptTypeKey;
        entity.DisplayName = entity.Name;

        // Null or empty descriptions stay as they are; others get a new IV on every save.
        entity.Description = UnicodeEncryptor.Encrypt(entity.Description);
        return entity;
    }

    public async Task<IEnumerable<BaseCategoryEntity>> ConvertPromptModelToEntity(IEnumerable<PromptModel> models)
    {
        var res = new List<BaseCategoryEntity>();
        foreach (var model in models)
        {
            res.Add(await ConvertPromptModelToEntity(model));
        }

        return res;
    }
}

/*
 * Stores prompt templates as base-category records in a shared repository and converts them to and
 * from PromptModel through the prompt factory. Reads fetch entities for one application and hand
 * them to the factory, which decrypts descriptions. SaveAsync goes the other way: the factory
 * encrypts and stamps the entities, the repository writes them, and what was saved is converted
 * back. The id and code filters load every prompt of the application and filter in memory.
 */
using GALREVAN.BaseCategories.Models;
using GALREVAN.BaseCategory.Business;
using GALREVAN.Butterfish.Services.Models;
using GALREVAN.Framework.Common;

namespace GALREVAN.Butterfish.Services.Implementations;

/// <summary>
/// All repository calls use the same PromptConstants.PromptTypeKey type, the one stored prompt records
/// carry and the factory stamps on saved entities.
/// </summary>
public class PromptService : IPromptService
{
    private readonly IPromptFactory _promptFactory;
    private readonly IBaseCategoryRepository _baseCategoryRepository;

    public PromptService(IBaseCategoryRepository baseCategoryRepository, IPromptFactory promptFactory)
    {
        _baseCategoryRepository = baseCategoryRepository;
        _promptFactory = promptFactory;
    }

    public async Task<PromptModel> FindAsync(Guid applicationId, Guid id)
    {
        var entityDto = await _baseCategoryRepository.FindAsync(applicationId, PromptConstants.PromptTypeKey, id);
        return await _promptFactory.ConvertEntityToPromptModel(entityDto);
    }

    public async Task<PromptModel> FindByCodeAsync(Guid applicationId, string code)
    {
        var entityDto =
            await _baseCategoryRepository.FindByAliasAsync(applicationId, PromptConstants.PromptTypeKey, code);
        return await _promptFactory.ConvertEntityToPromptModel(entityDto);
    }

    public async Task<Pagination<PromptModel>> GetAllAsync(Guid applicationId, BasePromptQueryModel queryModel)
    {
        // The prompt query is mapped onto the repository's query type with AutoMapperUtils; paging
        // and filtering then happen in the repository.
        var queryModelDto = AutoMapperUtils.AutoMap<BasePromptQueryModel, BaseCategoryQueryModel>(queryModel);
        var entityDto =
            await _baseCategoryRepository.GetAllAsync(applicationId, PromptConstants.PromptTypeKey, queryModelDto);
        return await _promptFactory.ConvertEntityToPromptModel(entityDto);
    }

    public async Task<IEnumerable<PromptModel>> ListAllAsync(Guid applicationId)
    {
        var entityDtos =
            await _baseCategoryRepository.ListAllAsync(applicationId, PromptConstants.PromptTypeKey);
        return await _promptFactory.ConvertEntityToPromptModel(entityDtos);
    }


    /// <summary>
    /// Filters after loading: with includeInactive false only IsActive entities are converted, and
    /// with true the result matches the single-argument overload.
    /// </summary>
    public async Task<IEnumerable<PromptModel>> ListAllAsync(Guid applicationId, bool includeInactive)
    {
        var entityDtos =
            await _baseCategoryRepository.ListAllAsync(applicationId, PromptConstants.PromptTypeKey);
        if (!includeInactive)
        {
            return await _promptFactory.ConvertEntityToPromptModel(entityDtos.Where(x => x.IsActive));
        }

        return await _promptFactory.ConvertEntityToPromptModel(entityDtos);
    }

    public async Task<IEnumerable<PromptModel>> ListByIdsAsync(Guid applicationId,
        IEnumerable<Guid> ids)
    {
        // Ids with no matching prompt are skipped silently, a repeated id still yields one result,
        // and order follows the repository rather than ids.
        var entityDtos =
            (await _baseCategoryRepository.ListAllAsync(applicationId, PromptConstants.PromptTypeKey))
            .Where(x => ids.Contains(x.Id));
        return await _promptFactory.ConvertEntityToPromptModel(entityDtos);
    }

    public async Task<IEnumerable<PromptModel>> ListByCodesAsync(Guid applicationId,
        IEnumerable<string> codes)
    {
        // Same in-memory filtering as ListByIdsAsync, matching on Code with the Contains of the
        // passed collection.
        var entityDtos =
            (await _baseCategoryRepository.ListAllAsync(applicationId, PromptConstants.PromptTypeKey))
            .Where(x => codes.Contains(x.Code));
        return await _promptFactory.ConvertEntityToPromptModel(entityDtos);
    }

    public async Task<IEnumerable<PromptModel>> SaveAsync(Guid applicationId, IEnumerable<PromptModel> prompts, Guid actorId)
    {
        var categoryDtos = await _promptFactory.ConvertPromptModelToEntity(prompts);
        // The factory runs first so descriptions are encrypted and Type is set before the
        // repository sees the entities; the saved entities are decrypted again for the caller.
        var savedDtos = await _baseCategoryRepository.SaveAsync(applicationId, PromptConstants.PromptTypeKey, categoryDtos, false, true, actorId);

        return await _promptFactory.ConvertEntityToPromptModel(savedDtos);
    }

    public async Task<PromptModel> DeleteAsync(Guid applicationId, Guid id, Guid actorId)
    {
        var deleteDto =
            await _baseCategoryRepository.DeleteAsync(applicationId, PromptConstants.PromptTypeKey, id, actorId);
        // The deleted record comes back as a model, decrypted like any read.
        return await _promptFactory.ConvertEntityToPromptModel(deleteDto);
    }

    public async Task<IEnumerable<PromptModel>> DeleteManyAsync(Guid applicationId, Guid[] deleteIds, Guid actorId)
    {
        var deleteDtos =
            await _baseCategoryRepository.DeleteManyAsync(applicationId, PromptConstants.PromptTypeKey,
                deleteIds, actorId);
        return await _promptFactory.ConvertEntityToPromptModel(deleteDtos);
    }

    /// <summary>
    /// True when no prompt of this application holds the code, or when the holder is the prompt
    /// being edited. Example: code greet held by prompt A is available for promptId A, but not for
    /// B, null or Guid.Empty.
    /// </summary>
    public async Task<bool> IsCodeAvailable(Guid applicationId, Guid? promptId,
        string code)
    {
        var findDto =
            await _baseCategoryRepository.FindByAliasAsync(applicationId, PromptConstants.PromptTypeKey, code);
        if (findDto == null) return true;
        // With a null or empty promptId, any existing holder of the code makes it unavailable.
        if (promptId != null && promptId != Guid.Empty && findDto.Id == promptId)
        {
            return true;
        }

        return false;
    }
}

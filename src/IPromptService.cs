using GALREVAN.BaseCategories.Models;
using GALREVAN.Butterfish.Services.Models;
using GALREVAN.Framework.Common;


/// <summary>
/// Prompt templates are scoped by applicationId. Descriptions come back decrypted.
/// </summary>
public interface IPromptService
{
    /// <summary>
    /// Truy vấn 1 mẫu prompt dựa vào applicationId & id
    /// </summary>
    Task<PromptModel> FindAsync(Guid applicationId, Guid id);

    /// <summary>
    /// Truy vấn 1 mẫu prompt dựa vào applicationId & code
    /// </summary>
    Task<PromptModel> FindByCodeAsync(Guid applicationId, string code);

    /// <summary>
    /// Lấy danh sách 1 mẫu prompt dựa vào applicationId, typeCode
    /// </summary>
    Task<Pagination<PromptModel>> GetAllAsync(Guid applicationId, BasePromptQueryModel queryModel);

    /// <summary>
    /// Lấy danh sách 1 mẫu prompt dựa vào applicationId, typeCode
    /// </summary>
    Task<IEnumerable<PromptModel>> ListAllAsync(Guid applicationId);

    /// <summary>
    /// Lấy danh sách 1 mẫu prompt dựa vào applicationId, typeCode,
    /// includeInactive dùng để phân biệt giữa lấy toàn bộ danh sách
    /// và 1 danh sách con gồm các phần tử IsActive=true.
    /// </summary>
    Task<IEnumerable<PromptModel>> ListAllAsync(Guid applicationId, bool includeInactive);

    /// <summary>
    /// Ids with no matching prompt are left out without any error.
    /// </summary>
    Task<IEnumerable<PromptModel>> ListByIdsAsync(Guid applicationId, IEnumerable<Guid> ids);

    /// <summary>
    /// Codes are matched exactly, with case sensitivity.
    /// </summary>
    Task<IEnumerable<PromptModel>> ListByCodesAsync(Guid applicationId, IEnumerable<string> codes);

    /// <summary>
    /// Lưu danh sách 1 mẫu prompt dựa vào applicationId, typeCode
    /// </summary>
    Task<IEnumerable<PromptModel>> SaveAsync(Guid applicationId, IEnumerable<PromptModel> prompts, Guid actorId);

    /// <summary>
    /// Xóa 1 mẫu prompt dựa vào applicationId, typeCode, id
    /// </summary>
    Task<PromptModel> DeleteAsync(Guid applicationId, Guid id, Guid actorId);

    /// <summary>
    /// Xóa 1 mẫu prompt dựa vào applicationId, typeCode, deleteIds (mảng id)
    /// </summary>
    Task<IEnumerable<PromptModel>> DeleteManyAsync(Guid applicationId, Guid[] deleteIds, Guid actorId);
    
    /// <summary>
    /// Returns true when the code is unused or belongs to promptId. Pass null for a prompt that has
    /// not been saved yet.
    /// </summary>
    Task<bool> IsCodeAvailable(Guid applicationId, Guid? promptId, string code);
}

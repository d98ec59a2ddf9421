using GALREVAN.BaseService.Entities;
using GALREVAN.Butterfish.Services.Models;
using GALREVAN.Framework.Common;

namespace GALREVAN.Butterfish.Services
{
    /// <summary>
    /// Service làm việc với toàn bộ Câu trả lời
    /// </summary>
    public interface IPromptService
    {
        /// <summary>
        /// Tìm câu trả lời từ <paramref name="id"/>
        /// </summary>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa Phương thức</param>
        /// <param name="id">Id câu trả lời</param>
        Task<PromptModel?> FindAsync(Guid applicationId, Guid id);

        /// <summary>
        /// Tìm câu trả lời từ <paramref name="code"/>
        /// </summary>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa Phương thức</param>
        /// <param name="code">Mã câu trả lời</param>
        Task<PromptModel?> FindByCodeAsync(Guid applicationId, string code);

        /// <summary>
        /// Lấy danh sách các câu trả lời
        /// </summary>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa Phương thức</param>
        /// <param name="queryModel">
        /// Filter phương thức theo
        ///     - Giá trị tìm kiếm
        ///     - Thời gian khởi tạo từ
        ///     - Thời gian khởi tạo đến
        ///     - Chưa kích hoạt
        ///     - Đã kích hoạt
        /// 
        /// Phân trang:
        ///     - Số dòng/trang
        ///     - Trang
        /// </param>
        Task<Pagination<PromptModel>> GetAllAsync(Guid applicationId, BasePromptQueryModel queryModel);
        
        /// <summary>
        /// Lấy toàn bộ các câu trả lời (đã Kích hoạt)
        /// </summary>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa Phương thức</param>
        Task<IEnumerable<PromptModel>> ListAllAsync(Guid applicationId);
        
        /// <summary>
        /// Lấy toàn bộ các câu trả lời
        /// </summary>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa câu trả lời</param>
        /// <param name="includeInactive">Toàn bộ câu trả lời hay chỉ chủ động</param>
        Task<IEnumerable<PromptModel>> ListAllAsync(Guid applicationId, bool includeInactive);

        /// <summary>
        /// Lấy danh sách các câu trả lời bởi <paramref name="ids"/>
        /// </summary>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa phương thức</param>
        /// <param name="ids">Id các câu trả lời</param>
        Task<IEnumerable<PromptModel>> ListByIdsAsync(Guid applicationId, IEnumerable<Guid> ids);

        /// <summary>
        /// Lấy danh sách các câu trả lời bởi <paramref name="codes"/>
        /// </summary>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa phương thức</param>
        /// <param name="codes">Code các câu trả lời</param>
        Task<IEnumerable<PromptModel>> ListByCodesAsync(Guid applicationId, IEnumerable<string> codes);

        /// <summary>
        /// Lưu câu trả lời
        /// </summary>
        /// 
        /// <remarks>
        /// - Nếu Câu trả lời chưa có trong hệ thống thì Tạo mới.
        /// - Nếu Câu trả lời đã tồn tại trong hệ thống thì Cập nhật.
        /// </remarks>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa Thuộc tính câu trả lời</param>
        /// <param name="prompts">Danh sách câu trả lời lưu</param>
        /// <param name="actorId">UserId người thao tác</param>
        Task<IEnumerable<PromptModel>> SaveAsync(Guid applicationId, IEnumerable<PromptModel> prompts, Guid actorId);

        /// <summary>
        /// Xóa 1 câu trả lời bởi id
        /// </summary>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa Phương thức</param>
        /// <param name="id">Id câu trả lời xóa</param>
        /// <param name="actorId">UserId người thao tác</param>
        Task<PromptModel> DeleteAsync(Guid applicationId, Guid id, Guid actorId);

        /// <summary>
        /// Xóa nhiều câu trả lời bởi Ids
        /// </summary>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa Phương thức</param>
        /// <param name="deleteIds">Id câu trả lời cần xóa</param>
        /// <param name="actorId">UserId người thao tác</param>
        Task<IEnumerable<PromptModel>> DeleteManyAsync(Guid applicationId, Guid[] deleteIds, Guid actorId);
        
        /// <summary>
        /// Check xem câu trả lời đã tồn tại chưa (check toàn bộ, không phân biệt đã kích hoạt chưa)
        /// </summary>
        /// 
        /// <param name="applicationId">Id Ứng dụng chứa Phương thức hiện tại</param>
        /// <param name="promptId">Id của câu trả lời</param>
        /// <param name="code">Mã câu trả lời</param>
        Task<bool> IsCodeAvailable(Guid applicationId, Guid? promptId, string code);
    }
}

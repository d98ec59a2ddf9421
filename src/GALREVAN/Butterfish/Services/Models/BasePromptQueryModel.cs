/*
 * Query for listing prompts: paging inherited from PaginationRequest, built with base(1, 10), plus
 * optional parent, status and active filters.
 */
using GALREVAN.BaseService.Entities.Enums;
using GALREVAN.Framework.Common;

namespace GALREVAN.Butterfish.Services.Models;

public class BasePromptQueryModel:PaginationRequest
{
    public Guid? ParentId { get; set; }

    public StatusEnums? StatusObj { get; set; }
    
    public bool? IsActive { get; set; }

    public BasePromptQueryModel() : base(1, 10)
    {
    }
}

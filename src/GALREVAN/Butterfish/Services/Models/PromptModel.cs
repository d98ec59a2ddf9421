/*
 * Prompt record exchanged between callers, the service and the factory. Its Description holds
 * plain text, and the factory encrypts it only for storage.
 */
using System.ComponentModel.DataAnnotations;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Interfaces;

namespace GALREVAN.Butterfish.Services.Models;

public class PromptModel : BaseEntity, IIdEntity, ICodeEntity, IBaseEntity, IApplicationEntity, INameEntity,
    IDescriptionEntity, IOrderEntity, IIsActiveEntity, ILabelObjectsEntity, IImageEntity
{
    public virtual Guid Id { get; set; }

    public string Code { get; set; }

    /// <summary>
    /// Required and at most 255 characters under data-annotation validation; on save the factory
    /// copies it into DisplayName.
    /// </summary>
    [Required] [StringLength(255)] public virtual string Name { get; set; }

    public string Description { get; set; }
    public int? Order { get; set; }
    public bool IsActive { get; set; }

    public List<LabelsObj> LabelsObjs { get; set; }
    public string ImageUrl { get; set; }
}

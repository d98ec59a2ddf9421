// Stand-in for the maker's shared framework (GALREVAN.Framework.Entities), which is not published.
using GALREVAN.Framework.Entities.Interfaces;

namespace GALREVAN.Framework.Entities.Interfaces
{
    public interface IIdEntity
    {
        Guid Id { get; set; }
    }

    public interface ICodeEntity
    {
        string Code { get; set; }
    }

    public interface IBaseEntity
    {
        Guid CreatedBy { get; set; }
        DateTime CreatedAt { get; set; }
        Guid UpdatedBy { get; set; }
        DateTime UpdatedAt { get; set; }
    }

    public interface IApplicationEntity
    {
        Guid ApplicationId { get; set; }
    }

    public interface INameEntity
    {
        string Name { get; set; }
    }

    public interface IDescriptionEntity
    {
        string Description { get; set; }
    }

    public interface IOrderEntity
    {
        int? Order { get; set; }
    }

    public interface IIsActiveEntity
    {
        bool IsActive { get; set; }
    }

    public interface ILabelObjectsEntity
    {
        List<LabelsObj> LabelsObjs { get; set; }
    }

    public interface IImageEntity
    {
        string ImageUrl { get; set; }
    }
}

namespace GALREVAN.Framework.Entities
{
    public class BaseEntity : IBaseEntity, IApplicationEntity
    {
        public Guid ApplicationId { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public Guid UpdatedBy { get; set; }
        public DateTime UpdatedAt { get; set; }
    }

    public class LabelsObj
    {
        public string Name { get; set; }
    }
}

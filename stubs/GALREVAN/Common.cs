// Stand-in for the maker's shared framework (GALREVAN.Framework.Common), which is not published.
using AutoMapper;

namespace GALREVAN.Framework.Common
{
    public class PaginationRequest
    {
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }

        public PaginationRequest(int currentPage, int pageSize)
        {
            CurrentPage = currentPage;
            PageSize = pageSize;
        }
    }

    public class Pagination<T>
    {
        public IEnumerable<T> Content { get; }
        public int TotalRecords { get; }
        public int CurrentPage { get; }
        public int PageSize { get; }

        public Pagination(IEnumerable<T> content, int totalRecords, int currentPage, int pageSize)
        {
            Content = content;
            TotalRecords = totalRecords;
            CurrentPage = currentPage;
            PageSize = pageSize;
        }
    }

    public static class AutoMapperUtils
    {
        /// <summary>
        /// Maps the members of the same name with AutoMapper. A null source gives null.
        /// </summary>
        public static TDestination AutoMap<TSource, TDestination>(TSource source)
        {
            return source == null ? default : Maps<TSource, TDestination>.Mapper.Map<TDestination>(source);
        }

        private static class Maps<TSource, TDestination>
        {
            public static readonly IMapper Mapper =
                new MapperConfiguration(x => x.CreateMap<TSource, TDestination>()).CreateMapper();
        }
    }
}

namespace GALREVAN.Framework.Common.Configs
{
    public class DBSettings
    {
        public string ConnectionString { get; set; }
    }
}

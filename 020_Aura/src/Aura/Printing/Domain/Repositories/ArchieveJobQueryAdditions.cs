/*
 * Holds the paging values and the optional sort field and direction that go with an archived-job
 * query.
 */
using Aura.Monolith.API.Contract.Requests.JobArchieve;
using Aura.API.Contract;

namespace Aura.Printing.Domain.Repositories
{
    public struct ArchieveJobQueryAdditions
    {
        public int PageSize { get; set; }
        public int Page { get; set; }
        public ArchieveJobSortBy? SortBy { get; set; }
        public SortMode? SortMode { get; set; }
    }
}

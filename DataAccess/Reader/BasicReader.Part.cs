using System.Linq;

namespace DataAccess.Reader
{
    public partial class BasicReader
    {
        /// <summary>The rows of the table (or view) that T maps, in the reader's data context.</summary>
        protected IQueryable<T> QueryTable<T>() where T : class => Db.GetTable<T>();
    }
}

namespace DataTransfer.DTO
{
    public class CollectionHelper
    {
        /// <summary>The sum of the products of the two sequences' items, pair by pair (as far as the shorter goes).</summary>
        public static decimal SumProduct(System.Collections.Generic.IEnumerable<decimal> a, System.Collections.Generic.IEnumerable<decimal> b) => System.Linq.Enumerable.Sum(System.Linq.Enumerable.Zip(a, b, (x, y) => x * y));
    }
}

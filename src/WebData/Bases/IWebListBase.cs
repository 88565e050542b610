/*
 * Contract for a list read one page at a time by number, and sorted by a named column and order.
 */
namespace WebData.Bases
{
   public interface IWebListBase
    {  
        object GetPage(int PageNumber);
        int NumerodePaginas { get; set; }
        void Sort(string ColumnName, string Order);
    }
}

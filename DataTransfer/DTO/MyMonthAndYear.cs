namespace DataTransfer.DTO
{
    public class MyMonthAndYear
    {
    }
}

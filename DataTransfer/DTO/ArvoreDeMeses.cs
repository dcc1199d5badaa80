namespace DataTransfer.DTO
{
    public class ArvoreDeMeses
    {
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.ArvoreDeMeses.TAno> Anos { get; set; }

        public class TAno
        {
        }
    }
}

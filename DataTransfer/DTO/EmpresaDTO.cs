namespace DataTransfer.DTO
{
    /// <summary>An empresa as a filter's list offers it.</summary>
    public class EmpresaDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}

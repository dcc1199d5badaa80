/*
 * A driver with CPF, name, active flag, TimeStamp and optional supplier.
 */
namespace DataTransfer.DTO
{
    public class CondutorDTO
    {
        public string Cpf { get; set; }
        public int Id { get; set; }
        public int? IdFornecedor { get; set; }
        public bool IsAtivo { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

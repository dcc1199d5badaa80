/*
 * Describes an operator with an active flag, optionally linked to a farm and to an employee
 * record.
 */
namespace DataTransfer.DTO
{
    public class OperadorDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public bool Ativo { get; set; }
        public int? IdFazenda { get; set; }
        public int? IdFuncionario { get; set; }

    }
}

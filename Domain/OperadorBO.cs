/*
 * Operator record with key, name, active flag and nullable links to a farm and to an employee.
 */
namespace Domain
{
    public class OperadorBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int? IdFazenda { get; set; }
        public int? IdFuncionario { get; set; }
        public bool IsAtivo { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

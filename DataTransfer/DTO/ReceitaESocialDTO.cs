/*
 * An eSocial revenue code with its description and a TimeStamp. It has an optional debit account
 * Id, and ContaDebito holds that account's classification, short code and name.
 */
namespace DataTransfer.DTO
{
    public class ReceitaESocialDTO
    {
        public string Descricao { get; set; }
        public int? IdContaDebito { get; set; }
        public byte[] TimeStamp { get; set; }

        public string Codigo { get; set; }
        public DataTransfer.DTO.ReceitaESocialDTO.ContaContabil ContaDebito { get; set; }
        public int Id { get; set; }

        public class ContaContabil
        {
            public int Id { get; set; }
            public string Classificacao { get; set; }
            public int CodigoReduzido { get; set; }
            public string Nome { get; set; }

        }
    }
}

/*
 * Carries one accounting account as plain properties: codes, classification, name, nature, level,
 * DRE group and active flag; IdContaMae is nullable, so an account may have no parent.
 */
namespace DataTransfer.DTO
{
    public class ContaContabilDTO
    {
        public int Id { get; set; }
        public int CodigoReduzido { get; set; }
        public string Classificacao { get; set; }
        public string Nome { get; set; }
        public string Natureza { get; set; }
        public int Grau { get; set; }
        public int? IdContaMae { get; set; }
        public string GrupoDoDRE { get; set; }
        public bool Ativa { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

/*
 * Holds a CFOP fiscal operation code with its nature and name. Flags record which taxes (ICMS,
 * ICMS-ST, IPI) give credit, whether the operation is outside the state, and whether the code can
 * be used on CT-e or NFS-e documents.
 */
namespace Domain.ContabilidadeGerencial
{
    public class CfopBO
    {
        public bool CreditoIcms { get; set; }
        public bool CreditoIcmsST { get; set; }
        public bool CreditoIpi { get; set; }
        public bool ForaDoEstado { get; set; }
        public int Id { get; set; }
        public string Natureza { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
        public bool UtilizavelEmCTe { get; set; }
        public bool UtilizavelEmNFSe { get; set; }
    }
}

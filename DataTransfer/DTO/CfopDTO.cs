/*
 * A CFOP with its nature, the tax credits it allows or generates (ICMS, ICMS-ST, IPI), whether it
 * is out of state, and whether CT-e and NFS-e may use it. It also lists the CFOPs that correspond
 * to it, each by activity and origin.
 */
namespace DataTransfer.DTO
{
    public class CfopDTO
    {
        /// <summary>
        /// A BindingList, so a bound grid sees each row that is added or removed.
        /// </summary>
        public System.ComponentModel.BindingList<DataTransfer.DTO.CfopDTO.CfopCorrespondente> CfopsCorrespondentes { get; set; }
        public bool CreditoIcms { get; set; }
        public bool CreditoIcmsST { get; set; }
        public bool CreditoIpi { get; set; }
        public bool ForaDoEstado { get; set; }
        public bool GeraCreditoIcms { get; set; }
        public bool GeraCreditoIcmsSt { get; set; }
        public bool GeraCreditoIpi { get; set; }
        public int Id { get; set; }
        public string Natureza { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
        public bool UtilizavelEmCTe { get; set; }
        public bool UtilizavelEmNFSe { get; set; }

        /// <summary>
        /// One corresponding CFOP for a given activity and origin, with its own credit flags.
        /// </summary>
        public class CfopCorrespondente
        {
            public int Id { get; set; }
            public string Atividade { get; set; }
            public string Procedencia { get; set; }
            public bool GeraCreditoIcms { get; set; }
            public bool GeraCreditoIcmsSt { get; set; }
            public bool GeraCreditoIpi { get; set; }
        }
    }
}

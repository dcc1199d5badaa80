/*
 * Models one CT-e for a company: its identification and authorization, the parties by id, the
 * start and end municipalities, the ICMS values, and four groups for service values, cargo,
 * carried documents and billing. Each group and each inner list starts non-null, so callers can
 * add to them without a null check. Amounts are held as given, and nothing here checks that the
 * ICMS or billing figures agree with each other.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO.CTeDTO
{
    /// <summary>Um CT-e (Conhecimento de Transporte Eletrônico) com os seus grupos: valores da prestação, carga, documentos transportados e cobrança.</summary>
    public class CTeDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public int IdEmpresa { get; set; }
        public int IdInscricaoEstadual { get; set; }
        public int IdCfop { get; set; }
        public int IdNaturezaOperacao { get; set; }
        public int ModeloDoDocumento { get; set; }
        public string SerieDoCTe { get; set; }
        public string NumeroDoCTe { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public int TipoDeCTe { get; set; }
        public int TipoDeServico { get; set; }
        public int Modal { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string SituacaoCTe { get; set; }
        public string NumeroProtocoloAutorizacao { get; set; }
        public int TipoDeTomador { get; set; }
        /// <summary>
        /// The nullable party ids may be left empty. IdRemetente and IdDestinatario are plain ints
        /// and always hold a value.
        /// </summary>
        public int? IdTomador { get; set; }
        public int IdRemetente { get; set; }
        public int? IdExpedidor { get; set; }
        public int IdDestinatario { get; set; }
        public int? IdRecebedor { get; set; }
        public int IdMunicipioInicio { get; set; }
        public int IdMunicipioFim { get; set; }
        public string CstIcms { get; set; }
        public decimal ValorBcIcms { get; set; }
        /// <summary>
        /// Stored as given; this class does not fix its scale.
        /// </summary>
        public decimal AliquotaIcms { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal ValorTotalTributos { get; set; }
        /// <summary>
        /// Null when the CT-e is not linked to an MDF-e.
        /// </summary>
        public int? IdMDFe { get; set; }
        public ValoresDaPrestacaoDTO ValoresDaPrestacaoDeServico { get; set; } = new ValoresDaPrestacaoDTO();
        public CargaDTO Carga { get; set; } = new CargaDTO();
        public DocumentosDTO Documentos { get; set; } = new DocumentosDTO();
        public CobrancaDTO Cobranca { get; set; } = new CobrancaDTO();

        public class ValoresDaPrestacaoDTO
        {
            public decimal ValorTotal { get; set; }
            public decimal ValorAReceber { get; set; }
            public List<ComponentesDeValorDTO> Componentes { get; set; } = new List<ComponentesDeValorDTO>();
        }

        public class CargaDTO
        {
            public string ProdutoPredominante { get; set; }
            public string OutrasCaracteristicas { get; set; }
            public decimal ValorTotal { get; set; }
            public decimal ValorTotalAverbacao { get; set; }
            public List<QuantidadeDeCargaDTO> Quantidades { get; set; } = new List<QuantidadeDeCargaDTO>();
        }

        public class DocumentosDTO
        {
            public List<NFeDTO> NFes { get; set; } = new List<NFeDTO>();
            public List<NFDTO> NFs { get; set; } = new List<NFDTO>();
        }

        public class CobrancaDTO
        {
            public decimal ValorOriginal { get; set; }
            public decimal ValorDoDesconto { get; set; }
            /// <summary>
            /// Not computed here from ValorOriginal and ValorDoDesconto.
            /// </summary>
            public decimal ValorLiquido { get; set; }
            public List<DuplicataDTO> Duplicatas { get; set; } = new List<DuplicataDTO>();
        }
    }
}

/*
 * Holds an MDFe: emitter, numbering and process fields, the route given by start state, end state
 * and the states in between, and the contractor and Ciot documents. It also carries the drivers,
 * vehicles, CTes and invoices, the predominant product and the insurance. An invoice can split its
 * quantity among transport units through QuantidadeRateada. Codes such as Modal and TipoDeEmissao
 * are plain ints or strings, and nothing here checks or derives them.
 */
using System;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class MDFeDTO
    {
        /// <summary>
        /// A carried invoice. Both invoice ids are nullable, so it can point at an outgoing
        /// invoice, an incoming one or neither, while its access key, number and series still
        /// describe it.
        /// </summary>
        public class NotaFiscal
        {
            public int Id { get; set; }
            public int IdMDFe { get; set; }
            public int? IdNotaFiscalDeSaida { get; set; }
            public int? IdNotaFiscalDeEntrada { get; set; }
            public string CodigoDoMunicipioDescarga { get; set; }
            public string NomeDoMunicipioDescarga { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Valor { get; set; }
            /// <summary>
            /// Units that share this invoice's quantity; nothing here checks that their
            /// QuantidadeRateada values add up to Quantidade.
            /// </summary>
            public List<UnidadeDeTransporte> UnidadesDeTransporte { get; set; }
        }

        public class Veiculo
        {
            public int Id { get; set; }
            public int IdMDFe { get; set; }
            public int IdVeiculo { get; set; }
            public int IdProprietario { get; set; }
            public string Placa { get; set; }
            public string Renavam { get; set; }
            public bool IsVeiculoDeTracao { get; set; }
            /// <summary>
            /// Tara is a required int, while both capacities are nullable, so a vehicle can have a
            /// known tare and no known capacity.
            /// </summary>
            public int Tara { get; set; }
            public int? CapacidadeKg { get; set; }
            public int? CapacidadeM3 { get; set; }
            public string TipoDeRodado { get; set; }
            public string TipoDeCarroceria { get; set; }
        }

        public string Ambiente { get; set; }
        public string ArquivoXml { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string Ciot { get; set; }
        /// <summary>
        /// The contractor is given by CNPJ or CPF, and a matching pair below does the same for the
        /// one responsible for Ciot.
        /// </summary>
        public string CnpjContratante { get; set; }
        public string CnpjResponsavelCiot { get; set; }
        public string CodigoAgendamentoPorto { get; set; }
        /// <summary>
        /// Kept as a string, like the other codes here, so any leading zeros survive.
        /// </summary>
        public string CodigoDaUFDoEmitente { get; set; }
        public string CodigoDoManifesto { get; set; }
        public string CodigoDoMunicipioInicio { get; set; }
        /// <summary>
        /// Not initialized, like CTes, Veiculos and NotasFiscais, so each list is null until
        /// assigned.
        /// </summary>
        public System.Collections.Generic.List<DataTransfer.DTO.MDFeDTO.Condutor> Condutores { get; set; }
        public string CpfContratante { get; set; }
        public string CpfResponsavelCiot { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.MDFeDTO.CTe> CTes { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public string DigitoVerificadorDoManifesto { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdInscricaoEstadual { get; set; }
        public string InfoAdicionaisFisco { get; set; }
        public string InfoComplementaresContribuinte { get; set; }
        public DataTransfer.DTO.MDFeDTO.ProdutoPredominante InfoProdutoPredominante { get; set; }
        public DataTransfer.DTO.MDFeDTO.Seguro InfoSeguro { get; set; }
        public bool IsTransportadorTerceirizado { get; set; }
        public int Modal { get; set; }
        public int ModeloDoManifesto { get; set; }
        public string NomeDoMunicipioInicio { get; set; }
        public string NumeroDoManifesto { get; set; }
        public string NumeroProtocoloAutorizacao { get; set; }
        public string NumeroReciboSefaz { get; set; }
        public int ProcessoDeEmissao { get; set; }
        public string SerieDoManifesto { get; set; }
        public string SiglaDaUFFim { get; set; }
        public string SiglaDaUFInicio { get; set; }
        /// <summary>
        /// All states on the route held in one string.
        /// </summary>
        public string SiglasDasUFsDoPercurso { get; set; }
        public string SituacaoMDFe { get; set; }
        public byte[] TimeStamp { get; set; }
        public int TipoDeEmissao { get; set; }
        public int TipoDoEmitente { get; set; }
        public int TipoDoTransportador { get; set; }
        public string VersaoDoProcessoDeEmissao { get; set; }
        public string VersaoModal { get; set; }

        public class Condutor
        {
            public string Cpf { get; set; }
            public int Id { get; set; }
            public int IdCondutor { get; set; }
            public int IdMDFe { get; set; }
            public string Nome { get; set; }
        }

        /// <summary>
        /// IdMDFe is nullable here, unlike on Condutor, so a CTe record can exist without a
        /// manifest id.
        /// </summary>
        public class CTe
        {
            public string ChaveDeAcesso { get; set; }
            public string CodigoIbgeDoMunicipioDeDescarga { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public int IdCTe { get; set; }
            public int? IdMDFe { get; set; }
            public string NomeDoMunicipioDeDescarga { get; set; }
            public string Numero { get; set; }
        }

        public class ProdutoPredominante
        {
            public string CepCarregamento { get; set; }
            public string CepDescarregamento { get; set; }
            public string Descricao { get; set; }
            public string Gtin { get; set; }
            public int IdMDFe { get; set; }
            public string Ncm { get; set; }
            public int TipoDeCarga { get; set; }
        }

        /// <summary>
        /// Gives the insurance responsible by Cnpj or Cpf, with TipoDeResponsavel as an int code.
        /// </summary>
        public class ResponsavelSeguro
        {
            public string Cnpj { get; set; }
            public string Cpf { get; set; }
            public int TipoDeResponsavel { get; set; }
        }

        /// <summary>
        /// IdSeguradora is nullable, so an insurer can be given by name and Cnpj alone.
        /// </summary>
        public class Seguradora
        {
            public string Cnpj { get; set; }
            public int? IdSeguradora { get; set; }
            public string Nome { get; set; }
        }

        /// <summary>
        /// Averbacoes is a single string, not a list.
        /// </summary>
        public class Seguro
        {
            public string Averbacoes { get; set; }
            public DataTransfer.DTO.MDFeDTO.ResponsavelSeguro InfoResponsavel { get; set; }
            public DataTransfer.DTO.MDFeDTO.Seguradora InfoSeguradora { get; set; }
            public string NumeroDaApolice { get; set; }
        }

        /// <summary>
        /// Ties a transport unit to one invoice through IdNotaFiscal and to the manifest through
        /// IdMdfe. That name is spelled differently from IdMDFe on the other types, which matters
        /// to anything that maps members by name.
        /// </summary>
        public class UnidadeDeTransporte
        {
            public int Id { get; set; }
            public string IdentificacaoDaUnidade { get; set; }
            public int IdMdfe { get; set; }
            public int IdNotaFiscal { get; set; }
            public decimal QuantidadeRateada { get; set; }
            public int TipoDeUnidade { get; set; }
        }
        public List<Veiculo> Veiculos { get; set; }
        public List<NotaFiscal> NotasFiscais { get; set; }
    }
}

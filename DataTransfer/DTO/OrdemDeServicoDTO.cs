/*
 * Describes a field service order for one farm, operation, crop and crop year, with its dates,
 * status, area, an optional rate per hectare and optional links to a service contract and a
 * material requisition. Child lists hold the fields worked, the inputs, the machines, the
 * operators, and time records for machines and for manual labour. Each child row carries
 * IdOrdemDeServico back to its order.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class OrdemDeServicoDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public string Numero { get; set; }
        public int IdAnoAgricola { get; set; }
        public string Safra { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime DataExecucaoInicial { get; set; }
        public System.DateTime DataExecucaoFinal { get; set; }
        /// <summary>
        /// DataDeFinalizacao is not nullable, while DataLiquidacao and DataCancelamento are.
        /// </summary>
        public System.DateTime DataDeFinalizacao { get; set; }
        public int IdFazenda { get; set; }
        public string NomeDaFazenda { get; set; }
        public int IdOperacaoAgricola { get; set; }
        public string NomeDaOperacao { get; set; }
        public int IdCultura { get; set; }
        public string NomeDaCultura { get; set; }
        public string Situacao { get; set; }
        /// <summary>
        /// QuantidadeDeLavouras and AreaTotal are stored values rather than counts or sums over
        /// Lavouras, so they can drift from the list unless they are set together.
        /// </summary>
        public int QuantidadeDeLavouras { get; set; }
        public decimal AreaTotal { get; set; }
        public string Observacao { get; set; }
        public decimal? ValorPorHa { get; set; }
        public System.DateTime? DataLiquidacao { get; set; }
        public System.DateTime? DataCancelamento { get; set; }
        public int? IdContratoDeServico { get; set; }
        public int? IdRequisicaoDeMaterial { get; set; }
        public List<Lavoura> Lavouras { get; set; }
        public List<Insumo> Insumos { get; set; }
        public List<Maquina> Maquinas { get; set; }
        public List<Operador> Operadores { get; set; }
        public List<Apontamento> Apontamentos { get; set; }
        public List<ApontamentoDeMaoDeObra> ApontamentosDeMaoDeObra { get; set; }

        public class Lavoura
        {
            public int Id { get; set; }
            public int IdOrdemDeServico { get; set; }
            /// <summary>
            /// Sequencia is a plain number; nothing here checks that it is unique within the order.
            /// </summary>
            public int Sequencia { get; set; }
            public int IdLavoura { get; set; }
            public string CodigoDoTalhao { get; set; }
            public decimal Area { get; set; }
        }

        public class Insumo
        {
            public int Id { get; set; }
            public int IdOrdemDeServico { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            /// <summary>
            /// Dose, QuantidadeTotal and DosePorTanque are stored separately; no relation between
            /// them is computed here.
            /// </summary>
            public decimal Dose { get; set; }
            public decimal QuantidadeTotal { get; set; }
            public decimal DosePorTanque { get; set; }
        }

        public class Maquina
        {
            public string CodigoDeFrota { get; set; }
            public bool ConsomeCombustivel { get; set; }
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int IdItemDeImobilizado { get; set; }
            public int IdOrdemDeServico { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class Operador
        {
            public int Id { get; set; }
            public int IdOrdemDeServico { get; set; }
            /// <summary>
            /// IdOperador is the linked operator record, separate from this row's own Id.
            /// </summary>
            public int IdOperador { get; set; }
            public string NomeDoOperador { get; set; }
        }

        public class Apontamento
        {
            public int Id { get; set; }
            public int IdOrdemDeServico { get; set; }
            /// <summary>
            /// Every link and measurement in a record is optional, so a record can hold only times,
            /// only hour-meter readings or only an area. HorasTrabalhadas is stored as given and is
            /// not derived from the readings or the times.
            /// </summary>
            public int? IdLavoura { get; set; }
            public int? IdOperador { get; set; }
            public int? IdMaquina { get; set; }
            public System.DateTime? DataEHoraInicio { get; set; }
            public System.DateTime? DataEHoraTermino { get; set; }
            public decimal? HorimetroInicial { get; set; }
            public decimal? HorimetroFinal { get; set; }
            public decimal? HorasTrabalhadas { get; set; }
            public decimal? AreaRealizada { get; set; }
            public decimal? QuantidadeDeCombustivel { get; set; }
            public string Observacoes { get; set; }
        }

        public class ApontamentoDeMaoDeObra
        {
            /// <summary>
            /// Each labour record is tied to a reference date and holds crew size, target, output
            /// and the pay rates below and above the target. RemuneracaoTotal is stored as given
            /// and is not computed here.
            /// </summary>
            public System.DateTime DataDeReferencia { get; set; }
            public decimal HorasTrabalhadas { get; set; }
            public int Id { get; set; }
            public int IdOrdemDeServico { get; set; }
            public decimal Meta { get; set; }
            public int NumeroDeFuncionarios { get; set; }
            public decimal ProducaoTotal { get; set; }
            public decimal RemuneracaoPorUnidade { get; set; }
            public decimal RemuneracaoPorUnidadeAcimaDaMeta { get; set; }
            public decimal RemuneracaoTotal { get; set; }
        }
    }
}

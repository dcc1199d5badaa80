/*
 * Records one entry against a service order. Every field except the ids is nullable, so a partial
 * entry can be sent: field, operator, machine, start and end times, hour-meter readings, hours,
 * area or percentage done, and fuel with its item, place and quantity.
 */
using System;

namespace DataTransfer.DTO
{
    public class ApontamentoDeOrdemDeServicoDTO
    {
        public int Id { get; set; }
        public int IdOrdemDeServico { get; set; }
        public int? IdLavoura { get; set; }
        public int? IdOperador { get; set; }
        public int? IdMaquina { get; set; }
        public DateTime? DataEHoraInicio { get; set; }
        public DateTime? DataEHoraTermino { get; set; }
        public decimal? HorimetroInicial { get; set; }
        public decimal? HorimetroFinal { get; set; }
        /// <summary>
        /// Stored apart from the readings and times; this type does not derive it from them.
        /// </summary>
        public decimal? HorasTrabalhadas { get; set; }
        public decimal? AreaRealizada { get; set; }
        public decimal? PercentagemRealizada { get; set; }
        public int? IdCombustivel { get; set; }
        public int? IdLocalDeAbastecimento { get; set; }
        public decimal? QuantidadeDeCombustivel { get; set; }
        public string Observacoes { get; set; }
    }
}

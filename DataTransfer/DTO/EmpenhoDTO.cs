/*
 * Describes a company's commitment: its number, budget allocation number, validity start and end
 * dates, and separate amounts for parts and services.
 */
using System;
namespace DataTransfer.DTO
{
    public class EmpenhoDTO
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string NumeroEmpenho { get; set; }
        public string NumeroDotacao { get; set; }
        public DateTime DataInicioVigencia { get; set; }
        public DateTime DataTerminoVigencia { get; set; }
        public decimal ValorPecas { get; set; }
        public decimal ValorServicos { get; set; }
    }
}

/*
 * Names one cost centre and an end date for its expenses.
 */
using System;
namespace DataTransfer.DTO
{
    public class FiltroDeDespesasPorCentroDeCustosDTO
    {
        public int IdCentroDeCusto { get; set; }
        public DateTime DataFinal { get; set; }
    }
}

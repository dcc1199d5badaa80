/*
 * Selects accounting entries by company and a date range whose two ends each carry an
 * IsConsiderar… flag; the company list starts null.
 */
using System;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class FiltroDeLancamentosContabeisDTO
    {
        public bool IsConsiderarDataFinal { get; set; }
        public bool IsConsiderarDataInicial { get; set; }
        public List<int> IdsEmpresas { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
    }
}

/*
 * Feed consumption of one livestock place at a reference date. It holds head counts for seven
 * animal categories and one item per feed. Each item holds that feed's storage place, its per-head
 * consumption for each category, a whole-number total for each category, and an overall total.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ConsumoDeRacoesDaPecuariaDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public DateTime DataDeReferencia { get; set; }
        public int IdLocalDePecuaria { get; set; }
        public string NomeDoLocalDePecuaria { get; set; }
        /// <summary>
        /// One count per category; each pairs with the item's ConsumoPor and ConsumoTotal field of
        /// the same name.
        /// </summary>
        public int NumeroDeBezerros { get; set; }
        public int NumeroDeBezerras { get; set; }
        public int NumeroDeNovilhos { get; set; }
        public int NumeroDeNovilhas { get; set; }
        public int NumeroDeBois { get; set; }
        public int NumeroDeVacas { get; set; }
        public int NumeroDeTouros { get; set; }
        /// <summary>
        /// Stays null until assigned; nothing here creates the list.
        /// </summary>
        public List<Item> Itens { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            /// <summary>
            /// Per-head consumption, decimal, so fractions are kept.
            /// </summary>
            public decimal ConsumoPorBezerro { get; set; }
            public decimal ConsumoPorBezerra { get; set; }
            public decimal ConsumoPorNovilho { get; set; }
            public decimal ConsumoPorNovilha { get; set; }
            public decimal ConsumoPorBoi { get; set; }
            public decimal ConsumoPorVaca { get; set; }
            public decimal ConsumoPorTouro { get; set; }
            /// <summary>
            /// Totals are int, unlike the per-head decimals, so they hold whole amounts only.
            /// </summary>
            public int ConsumoTotalBezerros { get; set; }
            public int ConsumoTotalBezerras { get; set; }
            public int ConsumoTotalNovilhos { get; set; }
            public int ConsumoTotalNovilhas { get; set; }
            public int ConsumoTotalBois { get; set; }
            public int ConsumoTotalVacas { get; set; }
            public int ConsumoTotalTouros { get; set; }
            public int ConsumoTotal { get; set; }
        }
    }
}

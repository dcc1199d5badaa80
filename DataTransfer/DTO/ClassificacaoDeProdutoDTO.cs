/*
 * A grain classification of a product, tied to a crop and a classification table, optionally to a
 * farm, supplier and weighing. It records the vehicle plate, type, date and time, and the
 * intact-soy declaration with its test number and result. Each item reads one variable of the
 * table and holds the discount that reading gives.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ClassificacaoDeProdutoDTO
    {
        public int Id { get; set; }
        public int IdCultura { get; set; }
        /// <summary>
        /// Nullable ids: a classification may have no farm, supplier or weighing.
        /// </summary>
        public int? IdFazenda { get; set; }
        public int? IdFornecedor { get; set; }
        public int IdTabela { get; set; }
        public int? IdPesagem { get; set; }
        /// <summary>
        /// Nullable; may be null when no base quantity was recorded.
        /// </summary>
        public int? QuantidadeBase { get; set; }
        public DateTime DataEHora { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public string Tipo { get; set; }
        public bool DeclarouSojaIntacta { get; set; }
        public string NumeroTesteSojaIntacta { get; set; }
        public bool TesteSojaIntactaPositivo { get; set; }
        /// <summary>
        /// Stays null until assigned; nothing here creates the list.
        /// </summary>
        public List<Item> Itens { get; set; }

        /// <summary>
        /// One variable of the classification: its reading, the discount percentage and quantity,
        /// and whether the discount was fixed.
        /// </summary>
        public class Item
        {
            public int Id { get; set; }
            public int IdClassificacao { get; set; }
            public int IdVariavel { get; set; }
            public string NomeDaVariavel { get; set; }
            public bool IsDescontoFixado { get; set; }
            public decimal Leitura { get; set; }
            public decimal PercentagemDesconto { get; set; }
            public int QuantidadeBase { get; set; }
            /// <summary>
            /// A whole number, like QuantidadeBase.
            /// </summary>
            public int QuantidadeDesconto { get; set; }
        }
    }
}

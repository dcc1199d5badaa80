/*
 * Carries one maintenance record of a fixed-asset item with its nested line items, each with a
 * description, quantity, unit and value; each item points back to its record through IdManutencao.
 */
using System;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class ManutencaoDeAtivoFixoDTO
    {

        public class ItemDeManutencaoDTO
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int IdManutencao { get; set; }
            public decimal Quantidade { get; set; }
            public string Unidade { get; set; }
            public decimal Valor { get; set; }
        }
        public int IdEmpresa { get; set; }
        public string Tipo { get; set; }
        public int IdItemDeImobilizado { get; set; }
        public string DescricaoDoItem { get; set; }
        public string CodigoDeFrota { get; set; }
        public DateTime DataReferencia { get; set; }
        public string Notas { get; set; }
        /// <summary>
        /// Nullable, so a record with no reading keeps null rather than zero.
        /// </summary>
        public int? HorimetroOdometro { get; set; }
        public int IdAnoAgricola { get; set; }
        public int? IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until a caller assigns a list.
        /// </summary>
        public List<ItemDeManutencaoDTO> Itens { get; set; }
        public int Id { get; set; }
    }
}

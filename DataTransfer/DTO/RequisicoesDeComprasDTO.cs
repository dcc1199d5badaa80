/*
 * Lists purchase requisitions with their approval and receiving counts, the dates of their last
 * order and last delivery, their purchase and delivery situations, and the fixed-asset items
 * linked to each. Normaliza sets the order of the rows and of each row's linked assets and turns a
 * null Itens into an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class RequisicoesDeComprasDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.RequisicoesDeComprasDTO.Item> Itens { get; set; }

        /// <summary>Requisições da mais recente para a mais antiga; imobilizados vinculados por código.</summary>
        public void Normaliza()
        {
            // Newest date first; requisitions with the same DateTime are split by id, higher
            // first, so ids 12 and 15 on one day come out as 15 then 12.
            Itens = (Itens ?? new List<Item>()).OrderByDescending(i => i.Data).ThenByDescending(i => i.IdRequisicao).ToList();
            // Rows whose linked list is null are skipped and keep null, unlike Itens itself, which
            // is replaced with an empty list.
            foreach (var item in Itens.Where(i => i.ItensDeImobilizadoVinculados != null))
                item.ItensDeImobilizadoVinculados = item.ItensDeImobilizadoVinculados.OrderBy(i => i.Codigo).ThenBy(i => i.IdItemDeImobilizado).ToList();
        }

        public class Item
        {
            public int IdRequisicao { get; set; }
            public System.DateTime Data { get; set; }
            public string Titulo { get; set; }
            public string SituacaoDaRequisicao { get; set; }
            public string NomeDoSolicitante { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int? IdCentroDeCusto { get; set; }
            public string NomeDoCentroDeCusto { get; set; }
            public int IdUsuario { get; set; }
            public string NomeDoUsuario { get; set; }
            public bool IsCompraEncerradaManualmente { get; set; }
            public int NumeroDeItens { get; set; }
            public int NumeroDeItensNaoAprovados { get; set; }
            public int NumeroDeItensTotalmenteAprovados { get; set; }
            public int NumeroDeItensNaoRecebidos { get; set; }
            public int NumeroDeItensTotalmenteRecebidos { get; set; }
            public System.DateTime? DataDaUltimaOrdem { get; set; }
            public System.DateTime? DataDaUltimaEntrega { get; set; }
            public string SituacaoDaCompra { get; set; }
            public string SituacaoDaEntrega { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.RequisicoesDeComprasDTO.ItemDeImobilizadoVinculado> ItensDeImobilizadoVinculados { get; set; }
        }

        public class ItemDeImobilizadoVinculado
        {
            public int IdRequisicao { get; set; }
            public int IdItemDeImobilizado { get; set; }
            public string Codigo { get; set; }
            public string CodigoDeFrota { get; set; }
            public string Descricao { get; set; }
        }
    }
}

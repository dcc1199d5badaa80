/*
 * Carries a list of feed loading orders and derives each order's Situacao text from its dates.
 * Situacao holds whatever the caller set until Normaliza runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class OrdensDeCarregamentoDeRacoesDTO
    {
        public List<Item> Itens { get; set; }

        /// <summary>Lista nunca nula e a situação de cada ordem tirada das suas datas: entregue, embarcada ou a embarcar.</summary>
        public void Normaliza()
        {
            Itens = Itens ?? new List<Item>();
            // The delivery date is checked first. An item with both dates becomes ENTREGUE, not
            // EMBARCADA, and an item with neither date becomes A EMBARCAR.
            foreach (var i in Itens)
                i.Situacao = i.DataDeEntrega != null ? "ENTREGUE" : i.DataDeEmbarque != null ? "EMBARCADA" : "A EMBARCAR";
        }

        public class Item
        {
            public int Id { get; set; }
            public int IdGranja { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime? DataDeEmbarque { get; set; }
            public System.DateTime? DataDeEntrega { get; set; }
            public string NomeDoMotorista { get; set; }
            public string PlacaDoVeiculo { get; set; }
            public int? IdPesagem { get; set; }
            public string Situacao { get; set; }
        }
    }
}

/*
 * Carries a list of assignments of obligations to clients. Normaliza puts the list in a fixed
 * order and fills the text field Inicio from the numeric day, month and year of start. Normaliza
 * must run after Itens is filled, and Inicio stays null until it does.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class AtribuicoesDeObrigacoesDTO
    {
        public List<Item> Itens { get; set; }

        /// <summary>Orders the assignments by obligation and client and gives each its due-date text (day/month of start).</summary>
        public void Normaliza()
        {
            // A null list becomes an empty one, so the loop and later readers never see null. Id
            // breaks ties between equal obligation and client names.
            Itens = (Itens ?? new List<Item>()).OrderBy(i => i.NomeDaObrigacao).ThenBy(i => i.NomeDoCliente).ThenBy(i => i.Id).ToList();
            foreach (var i in Itens)
            {
                i.NomeDoCliente = i.NomeDoCliente?.Trim();
                // Dia 5 and MesInicial 3 give "05/03/", followed by AnoInicial as it is, with no
                // padding.
                i.Inicio = $"{i.Dia:00}/{i.MesInicial:00}/{i.AnoInicial}";
            }
        }

        public class Item
        {
            public int Id { get; set; }
            public int IdObrigacao { get; set; }
            public string NomeDaObrigacao { get; set; }
            public string Periodicidade { get; set; }
            public bool IsObrigacaoRecorrente { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public int? IdUsuario { get; set; }
            public string Email { get; set; }
            public int Dia { get; set; }
            public int MesInicial { get; set; }
            public int AnoInicial { get; set; }
            public string Inicio { get; set; }
        }
    }
}

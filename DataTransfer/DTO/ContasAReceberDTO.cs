/*
 * Normaliza prepares a filled receivables list: it orders the titles, works out each one's open
 * balance and replaces null lists with empty ones, so callers can read Itens, every item's id
 * lists and the three lookup lists without null checks. Items point to units, departments and cost
 * centres by id through IdsUnidades, IdsDepartamentos and IdsCentrosDeCustos, matched against the
 * Id of the lookup entries. SaldoAReceber is only set by Normaliza, so it must run after the lists
 * are set and before that value is read.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>The receivable titles with what was received of them, the client's advances, and (for the fleet customisation) the units, departments
    /// and cost centres of what they charge.</summary>
    public class ContasAReceberDTO
    {
        public List<Item> Itens { get; set; }
        public List<Unidade> Unidades { get; set; }
        public List<Departamento> Departamentos { get; set; }
        public List<CentroDeCustos> CentrosDeCustos { get; set; }

        /// <summary>Titles by due date and client with their open balance; the lists of units, departments and cost centres by name, never null.</summary>
        public void Normaliza()
        {
            // Id is the last key, so titles with the same due date and client name keep a fixed
            // order; e.g. two titles due the same day for the same client come with the lower Id
            // first. ToList builds a new list, so a reference held to the old list does not see
            // the result.
            Itens = (Itens ?? new List<Item>()).OrderBy(i => i.DataVencimento).ThenBy(i => i.NomeDoCliente).ThenBy(i => i.Id).ToList();
            foreach (var i in Itens)
            {
                // The open balance ignores interest, fine, other additions, exchange variation and
                // discounts; e.g. principal 1000 with 400 of principal received gives 600,
                // whatever ValorRecebido holds.
                i.SaldoAReceber = i.ValorPrincipal - i.ValorPrincipalRecebido;
                i.IdsUnidades = i.IdsUnidades ?? new List<int>(); i.IdsDepartamentos = i.IdsDepartamentos ?? new List<int>(); i.IdsCentrosDeCustos = i.IdsCentrosDeCustos ?? new List<int>();
            }
            // Names compare with the default string comparer, which puts a null name first.
            Unidades = (Unidades ?? new List<Unidade>()).OrderBy(u => u.Nome).ToList();
            Departamentos = (Departamentos ?? new List<Departamento>()).OrderBy(d => d.Nome).ToList();
            CentrosDeCustos = (CentrosDeCustos ?? new List<CentroDeCustos>()).OrderBy(c => c.Nome).ToList();
        }

        public class CentroDeCustos
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Departamento
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Item
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string Tipo { get; set; }
            public string Origem { get; set; }
            public string NumeroDocumento { get; set; }
            public string NumeroParcela { get; set; }
            public System.DateTime DataEmissao { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public string Observacoes { get; set; }
            public decimal ValorPrincipal { get; set; }
            public System.DateTime? DataDoRecebimento { get; set; }
            public decimal ValorPrincipalRecebido { get; set; }
            public decimal ValorDosJuros { get; set; }
            public decimal ValorDaMulta { get; set; }
            public decimal ValorDeOutrosAcrescimos { get; set; }
            public decimal ValorDaVariacaoCambial { get; set; }
            public decimal ValorDosDescontos { get; set; }
            public decimal ValorRecebido { get; set; }
            public decimal SaldoAReceber { get; set; }
            public decimal SaldoDeAdiantamentos { get; set; }
            public string NumerosDosContratos { get; set; }
            public string NumeroDoPedido { get; set; }
            public int IdContaCorrente { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public List<int> IdsUnidades { get; set; }
            public List<int> IdsDepartamentos { get; set; }
            public List<int> IdsCentrosDeCustos { get; set; }
        }

        public class Unidade
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}

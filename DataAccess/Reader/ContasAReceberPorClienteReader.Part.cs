/*
 * Builds a per-client summary of the receivables still open on a reference day. The title query
 * works out each title's balance in the database as principal less the receipts dated up to that
 * day, and drops zero balances. The client names are then read in one query and the titles are
 * grouped in memory per client, with each balance split into overdue and falling due.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ContasAReceberPorClienteReader
    {
        /// <summary>The open principal of each client's titles on the reference day (principal less what was received up to it), overdue and falling due.</summary>
        IEnumerable<ContasAReceberPorClienteDTO.Item> recuperaItens(FiltroDeContasAReceberPorClienteDTO filtro)
        {
            // Only the day counts: issue and receipt dates are compared with midnight of the
            // reference date.
            var data = filtro.DataDeReferencia.Date;
            // A null company list becomes empty, and then Contains matches no title.
            var idsEmpresas = filtro.IdsEmpresas ?? new List<int>();
            var idsClientes = filtro.IdsClientes ?? new List<int>();
            // A null or empty client list means every client.
            var todosOsClientes = !idsClientes.Any();

            // The nullable Sum yields null when a title has no receipts, which becomes 0. For
            // example, principal 1000 with 400 received gives a balance of 600. A fully received
            // title gives 0 and is dropped, while an overpaid one stays with a negative balance.
            var titulos = (
                from conta in Db.GetTable<ContaAReceber>()
                where idsEmpresas.Contains(conta.IdEmpresa) && (todosOsClientes || idsClientes.Contains(conta.IdCliente)) && conta.DataEmissao <= data
                let recebido = Db.GetTable<RecebimentoDeTitulo>().Where(r => r.IdContaAReceber == conta.Id && r.DataRecebimento <= data).Sum(r => (decimal?)r.ValorPrincipal) ?? 0
                where conta.ValorPrincipal - recebido != 0
                select new { conta.IdCliente, conta.DataVencimento, Saldo = conta.ValorPrincipal - recebido }).ToList();
            var idsDosClientes = titulos.Select(t => t.IdCliente).Distinct().ToList();
            // Names are read only for the clients that have open titles.
            var nomes = Db.GetTable<ClienteFornecedorEntity>().Where(c => idsDosClientes.Contains(c.Id)).ToDictionary(c => c.Id, c => c.Nome);

            return
                from titulo in titulos
                group titulo by titulo.IdCliente into grupo
                select new ContasAReceberPorClienteDTO.Item
                {
                    // A title due on the reference day itself counts as overdue, so ValorVencido
                    // plus ValorAVencer always equals ValorTotal.
                    IdCliente = grupo.Key,
                    NomeDoCliente = nomes[grupo.Key],
                    QuantidadeDeTitulos = grupo.Count(),
                    ValorVencido = grupo.Where(t => t.DataVencimento.Date <= data).Sum(t => t.Saldo),
                    ValorAVencer = grupo.Where(t => t.DataVencimento.Date > data).Sum(t => t.Saldo),
                    ValorTotal = grupo.Sum(t => t.Saldo)
                };
        }
    }
}

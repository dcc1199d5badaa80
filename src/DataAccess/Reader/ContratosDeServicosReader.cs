/*
 * Reads service contracts for listing, giving each contract a payment form and a total value
 * derived from its items. Both public methods first load contract rows from QueryContratos, then
 * load item rows from QueryItens grouped by contract id, and fill the DTOs in one pass. Results go
 * into one DTO field, whose Itens list is replaced on each call and which is then returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public partial class ContratosDeServicosReader : BasicReader
    {
        /// <summary>
        /// Only contracts of companies returned by ListaIdsDasEmpresasPermitidas are read; passing
        /// false for both flags applies both opposite Ativo filters and yields an empty list.
        /// </summary>
        public ContratosDeServicosDTO ListaContratos(bool incluirContratosAtivos, bool incluirContratosInativos)
        {
            var idsEmpresas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();

            var query = QueryContratos.Where(c => idsEmpresas.Contains(c.IdEmpresa));

            if (!incluirContratosAtivos) query = query.Where(c => !c.Ativo);
            if (!incluirContratosInativos) query = query.Where(c => c.Ativo);

            contratos.Itens = query.ToList();

            var itens = QueryItens.Where(i => idsEmpresas.Contains(i.IdEmpresa)).ToLookup(i => i.IdContrato);

            foreach (var contratoDTO in contratos.Itens)
            {
                // Contracts with no items keep the payment form and value set by QueryContratos.
                if (!itens.Contains(contratoDTO.Id)) continue;

                var itensDoContrato = itens[contratoDTO.Id];

                var remuneracoes = itensDoContrato.Select(i => i.FormaDeRemuneracao).Distinct().ToList();

                // A single distinct form is used as is; several, such as two items with different
                // forms, go to FromList with a comma separator.
                contratoDTO.FormaDeRemuneracao = (remuneracoes.Count == 1) ? remuneracoes.First() : remuneracoes.FromList(",");

                contratoDTO.Valor = itensDoContrato.Sum(i => i.ValorTotal);
            }

            return contratos;
        }

        public ContratosDeServicosDTO ListaContratosIdentificados(IEnumerable<int> idsContratos)
        {
            contratos.Itens = QueryContratos.Where(c => idsContratos.Contains(c.Id)).ToList();

            var itens = QueryItens.Where(i => idsContratos.Contains(i.IdContrato)).ToLookup(i => i.IdContrato);

            foreach (var contratoDTO in contratos.Itens)
            {
                if (!itens.Contains(contratoDTO.Id)) continue;

                var itensDoContrato = itens[contratoDTO.Id];
                
                var remuneracoes = itensDoContrato.Select(i => i.FormaDeRemuneracao).Distinct().ToList();

                contratoDTO.FormaDeRemuneracao = (remuneracoes.Count == 1) ? remuneracoes.First() : remuneracoes.FromList(",");

                // Value is left unset when items differ in payment form, or when several items
                // share one of the three listed forms; for example two 'Apuração mensal' items
                // give no value, while one gives its ValorTotal.
                if (remuneracoes.Count > 1) continue;

                if (itensDoContrato.Count() > 1 && (itensDoContrato.First().FormaDeRemuneracao == "Mensalidade fixa" || 
                    itensDoContrato.First().FormaDeRemuneracao == "Apuração mensal" || 
                    itensDoContrato.First().FormaDeRemuneracao == "Sem faturamento")) continue;

                contratoDTO.Valor = itensDoContrato.Sum(i => i.ValorTotal);
            }

            return contratos;
        }

        private readonly ContratosDeServicosDTO contratos = new ContratosDeServicosDTO();

        /// <summary>
        /// Joins items to their contract so each row carries the contract's IdEmpresa for the
        /// company filter.
        /// </summary>
        private IQueryable<ItemDeContrato> QueryItens => 
            from contrato in Db.GetTable<ContratoDeServicosEntity>()                
                join item in Db.GetTable<ItemDeContratoDeServicosEntity>() on contrato.Id equals item.IdContrato
                select new ItemDeContrato() {
                    IdContrato = item.IdContrato,
                    IdEmpresa = contrato.IdEmpresa,
                    FormaDeRemuneracao = item.FormaDeRemuneracao,
                    ValorTotal = item.ValorTotal
                };

        private class ItemDeContrato
        {
            public int IdContrato { get; set; }
            public int IdEmpresa { get; set; }
            public string FormaDeRemuneracao { get; set; }
            public decimal ValorTotal { get; set; }
        }
    }
}

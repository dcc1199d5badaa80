using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class NotificacoesDoSistemaReader
    {
        /// <summary>How many bills of the companies the user may see fell due before today without being paid in full, by type (Previsao, Titulo).</summary>
        private List<Contagem> recuperaContagemDeContasAPagarVencidas()
        {
            var empresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            return (from conta in Db.GetTable<ContaAPagar>()
                    join pagamento in Db.GetTable<PagamentoDeTituloDBView>() on conta.Id equals pagamento.IdContaAPagar into ps
                    from pagamento in ps.DefaultIfEmpty()
                    where empresas.Contains(conta.IdEmpresa) && conta.DataVencimento < DateTime.Today
                          && conta.ValorPrincipal > ((decimal?)pagamento.ValorPrincipal ?? 0)
                    group conta by conta.Tipo into g
                    select new Contagem { Tipo = g.Key, Quantidade = g.Count() }).ToList();
        }

        /// <summary>How many receivables of the companies the user may see fell due before today without being received in full, by type.</summary>
        private List<Contagem> recuperaContagemDeContasAReceberVencidas()
        {
            var empresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            return (from conta in Db.GetTable<ContaAReceber>()
                    join recebimento in Db.GetTable<RecebimentoDeTituloDBView>() on conta.Id equals recebimento.IdContaAReceber into rs
                    from recebimento in rs.DefaultIfEmpty()
                    where empresas.Contains(conta.IdEmpresa) && conta.DataVencimento < DateTime.Today
                          && conta.ValorPrincipal > ((decimal?)recebimento.ValorPrincipal ?? 0)
                    group conta by conta.Tipo into g
                    select new Contagem { Tipo = g.Key, Quantidade = g.Count() }).ToList();
        }
    }
}

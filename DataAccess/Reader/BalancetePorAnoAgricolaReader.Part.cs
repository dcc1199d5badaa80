using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class BalancetePorAnoAgricolaReader
    {
        // Partidas efetivas (não previsões) das empresas do filtro nas contas dos grupos do DRE do critério de apuração,
        // agrupadas por conta; o sinal segue o do BalanceteReader (crédito positivo).
        private IQueryable<PartidaContabil> Partidas
        {
            get
            {
                var grupos = gruposDoDRE(filtro.CriterioDeApuracaoDoResultado);
                return from partida in Db.GetTable<PartidaContabil>()
                       join conta in Db.GetTable<ContaContabilEntity>() on partida.IdContaContabil equals conta.Id
                       where filtro.IdsEmpresas.Contains(partida.IdEmpresa) && !partida.IsPrevisao && grupos.Contains(conta.GrupoDoDRE)
                       select partida;
            }
        }

        // Saldo de cada conta antes do início do ano agrícola.
        private IQueryable<Saldo> recuperaSaldosIniciais()
        {
            var dataInicial = AnoAgricola.DataInicial;
            return Partidas.Where(p => p.DataReferencia < dataInicial).GroupBy(p => p.IdContaContabil).Select(g => new Saldo
            {
                IdContaContabil = g.Key,
                Valor = g.Sum(p => p.Natureza == "CREDITO" ? p.Valor : -p.Valor)
            });
        }

        // Débitos e créditos de cada conta dentro do ano agrícola.
        private IQueryable<Movimento> recuperaMovimentos()
        {
            var dataInicial = AnoAgricola.DataInicial;
            var dataFinal = AnoAgricola.DataFinal;
            return Partidas.Where(p => p.DataReferencia >= dataInicial && p.DataReferencia <= dataFinal).GroupBy(p => p.IdContaContabil).Select(g => new Movimento
            {
                IdContaContabil = g.Key,
                ValorDebitos = g.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
                ValorCreditos = g.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0)
            });
        }
    }
}

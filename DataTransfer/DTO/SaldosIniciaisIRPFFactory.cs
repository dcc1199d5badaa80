using System.Collections.Generic;
using System.Linq;
using Domain.IRPF;

namespace DataTransfer.DTO
{
    public class SaldosIniciaisIRPFFactory
    {
        /// <summary>
        /// Um saldo para cada conta do plano: as contas que têm saldo gravado ficam com ele; as demais (as sintéticas) somam
        /// os saldos gravados das contas cuja classificação começa pela sua.
        /// </summary>
        public SaldosIniciaisIRPFContainerDTO CriaContainer(int idEmpresa, string nomeDaEmpresa, System.DateTime dataDeReferencia,
            IEnumerable<ContaIRPFBO> contas, IEnumerable<SaldoIRPFDTO> saldos)
        {
            var listaContas = contas.ToList();
            var gravados = saldos.GroupBy(s => s.IdConta).ToDictionary(g => g.Key, g => new { Debito = g.Sum(s => s.ValorDebito ?? 0), Credito = g.Sum(s => s.ValorCredito ?? 0) });
            var classificacoes = listaContas.ToDictionary(c => c.Id, c => c.Classificacao ?? "");
            var container = new SaldosIniciaisIRPFContainerDTO { IdEmpresa = idEmpresa, NomeDaEmpresa = nomeDaEmpresa, DataDeReferencia = dataDeReferencia };
            foreach (var conta in listaContas)
            {
                decimal debito, credito;
                if (gravados.TryGetValue(conta.Id, out var gravado))
                {
                    debito = gravado.Debito;
                    credito = gravado.Credito;
                }
                else
                {
                    var filhas = gravados.Where(g => g.Key != conta.Id && classificacoes.TryGetValue(g.Key, out var c) && c.StartsWith(conta.Classificacao ?? "")).Select(g => g.Value).ToList();
                    debito = filhas.Sum(f => f.Debito);
                    credito = filhas.Sum(f => f.Credito);
                }
                container.SaldosSemHierarquia.Add(new SaldosIniciaisIRPFContainerDTO.Saldo { IdConta = conta.Id, Grau = conta.Grau, ValorDebito = debito, ValorCredito = credito });
            }
            return container;
        }
    }
}

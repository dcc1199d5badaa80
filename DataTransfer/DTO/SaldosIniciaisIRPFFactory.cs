using System.Collections.Generic;
using System.Linq;
using Domain.IRPF;

namespace DataTransfer.DTO
{
    public class SaldosIniciaisIRPFFactory
    {
        /// <summary>
        /// Um saldo para cada conta do plano, sem hierarquia: cada conta fica só com o seu saldo gravado (zero se não tem);
        /// quem lê (balancete, razão) soma as filhas nas mães, e SalvaSaldos só grava as contas do último grau.
        /// </summary>
        public SaldosIniciaisIRPFContainerDTO CriaContainer(int idEmpresa, string nomeDaEmpresa, System.DateTime dataDeReferencia,
            IEnumerable<ContaIRPFBO> contas, IEnumerable<SaldoIRPFDTO> saldos)
        {
            var listaContas = contas.ToList();
            var gravados = saldos.GroupBy(s => s.IdConta).ToDictionary(g => g.Key, g => new { Debito = g.Sum(s => s.ValorDebito ?? 0), Credito = g.Sum(s => s.ValorCredito ?? 0) });
            var container = new SaldosIniciaisIRPFContainerDTO { IdEmpresa = idEmpresa, NomeDaEmpresa = nomeDaEmpresa, DataDeReferencia = dataDeReferencia };
            foreach (var conta in listaContas)
            {
                gravados.TryGetValue(conta.Id, out var gravado);
                decimal debito = gravado?.Debito ?? 0, credito = gravado?.Credito ?? 0;
                container.SaldosSemHierarquia.Add(new SaldosIniciaisIRPFContainerDTO.Saldo { IdConta = conta.Id, Grau = conta.Grau, ValorDebito = debito, ValorCredito = credito });
            }
            return container;
        }
    }
}

using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain.ContabilidadeGerencial;

namespace Tests
{
    /// <summary>Seeds accounting entries through their save job (LancamentoContabilRepository.Salva) and cash movements with the
    /// entry that classifies them, the tables the views of the cash book, ledgers and apportionments read.</summary>
    public static class Lancamentos
    {
        /// <summary>A new active accounting account with the code and name; gives its id.</summary>
        public static int ContaContabil(this Work w, int codigoReduzido, string nome) =>
            w.Seed(new ContaContabilEntity { CodigoReduzido = codigoReduzido, Classificacao = "T." + codigoReduzido, Nome = nome, Grau = 1, Natureza = "D", Ativa = true }).Id;

        public static LancamentoContabilBO.Partida Debito(int idConta, decimal valor) => new LancamentoContabilBO.Partida { IdContaContabil = idConta, ValorDebito = valor };

        public static LancamentoContabilBO.Partida Credito(int idConta, decimal valor) => new LancamentoContabilBO.Partida { IdContaContabil = idConta, ValorCredito = valor };

        /// <summary>A debit or a credit (natureza DEBITO or CREDITO) of the value to the account.</summary>
        public static LancamentoContabilBO.Partida Partida(int idConta, string natureza, decimal valor) => natureza == "DEBITO" ? Debito(idConta, valor) : Credito(idConta, valor);

        /// <summary>Saves the entry with its partidas (its value, when not given, the sum of the debits) and gives it back with its key.</summary>
        public static LancamentoContabilBO Lanca(this Work w, LancamentoContabilBO lancamento, params LancamentoContabilBO.Partida[] partidas)
        {
            // Valor defaults only when it is null, and it sums only the debits. For Debito(a, 30)
            // and Credito(b, 30) it is 30.
            lancamento.Valor = lancamento.Valor ?? partidas.Sum(p => p.ValorDebito ?? 0);
            foreach (var partida in partidas) lancamento.AdicionaPartida(partida);
            new LancamentoContabilRepository().Salva(lancamento);
            // The rows are submitted before returning, so later queries within the same work see
            // them.
            w.Db.SubmitChanges();
            return lancamento;
        }

        /// <summary>A movement of the bank account on the date (its value the sum of the partidas) and its entry (origin
        /// MovimentacaoFinanceira): each partida on the cash side (credited by an ENTRADA, debited by a SAIDA), the account's
        /// own accounting account on the other.</summary>
        public static MovimentacaoFinanceiraEntity Movimenta(this Work w, ContaCorrenteEntity conta, string natureza, DateTime data, params LancamentoContabilBO.Partida[] partidas)
        {
            var entrada = natureza == "ENTRADA";
            foreach (var p in partidas)
            {
                // The side each partida came with is dropped. ENTRADA makes it a credit, and any
                // other natureza makes it a debit.
                var valor = p.ValorDebito ?? p.ValorCredito;
                p.ValorDebito = entrada ? null : valor;
                p.ValorCredito = entrada ? valor : null;
            }
            // For example, partidas of 20 and 30 give a movement of 50.
            var total = partidas.Sum(p => p.ValorDebito ?? p.ValorCredito ?? 0);
            // partidas[0] requires at least one partida. With none it throws
            // IndexOutOfRangeException.
            var movimento = w.Movimento(conta, natureza, data, total, partidas[0].Historico);
            // The bank side takes the whole total on the opposite side, so the entry balances. An
            // account without IdContaContabil falls back to 0.
            var banco = new LancamentoContabilBO.Partida { IdContaContabil = conta.IdContaContabil ?? 0, ValorDebito = entrada ? total : (decimal?)null, ValorCredito = entrada ? (decimal?)null : total };
            // Lanca fills in Valor from the debits, which comes to the total either way. On
            // ENTRADA the bank side is the debit; on SAIDA the partidas are.
            w.Lanca(new LancamentoContabilBO { IdEmpresa = conta.IdEmpresa, IdAnoAgricola = 1, DataReferencia = data, Origem = "MovimentacaoFinanceira", IdOrigem = movimento.Id, Historico = movimento.Descricao },
                partidas.Append(banco).ToArray());
            return movimento;
        }

        /// <summary>A movement of the bank account on the date, without its accounting entry.</summary>
        public static MovimentacaoFinanceiraEntity Movimento(this Work w, ContaCorrenteEntity conta, string natureza, DateTime data, decimal valor, string descricao = null) =>
            w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = conta.Id, Natureza = natureza, Valor = valor, Data = data, DataVencimento = data, IdAnoAgricola = 1, Descricao = descricao, Situacao = "Normal", Origem = "Manual" });

        /// <summary>Appropriates part of the movement to the budget account (an appropriation of origin "Movimentação Financeira").</summary>
        public static void Apropria(this Work w, MovimentacaoFinanceiraEntity movimento, int idContaDoBudget, decimal valor, decimal percentagem = 0) =>
            w.Seed(new ApropriacaoDoBudgetEntity { Origem = "Movimentação Financeira", IdOrigem = movimento.Id, IdContaDoBudget = idContaDoBudget, Valor = valor, Percentagem = percentagem });
    }
}

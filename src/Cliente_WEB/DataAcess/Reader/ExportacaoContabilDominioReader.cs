/*
 * Builds a ledger export for one company and period as lists of text lines. Layout code "03" gives
 * a fixed-width layout, and any other code gives a pipe-delimited layout with 6000/6100 records.
 * Exporta loads entries through the repository and splits them into two groups: entries with
 * exactly one debit and one credit, and entries with several on either side. Each group goes to
 * its own loader, and both loaders append to the shared result object and its counters, so Exporta
 * must reset it at the start of every call. The formatting methods at the bottom only turn values
 * already chosen into record text.
 */
using Constants.Report;
using DataAccess.interfaces.Reader;
using DataTransfer.Command;
using DataTransfer.DTO;
using Domain.interfaces;
using Domain.ContabilidadeGerencial;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using Repositorios = DataAccess.Context;
using Constants.VO;
using DataAccess.Entity;
using Constants;

namespace DataAccess.Reader
{
    /// <summary>
    /// The repository and the result object are created once per reader and reused by every Exporta
    /// call, so two concurrent calls on one instance would write into the same lists and counters.
    /// </summary>
    public class ExportacaoContabilDominioReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorios::Repositorio();
        /// <summary>
        /// Returned to callers as is, so a DTO obtained from an earlier Exporta call is the same
        /// object whose counters and lists the next call replaces.
        /// </summary>
        private readonly ExportacaoContabilDominioDTO result = new ExportacaoContabilDominioDTO
        {
            LancamentosPartidasDobradas = new List<string>(),
            LancamentosPartidasSimples = new List<string>()
        };

        /// <summary>
        /// Lot type written into lot headers for entries with one debit and one credit; V below
        /// marks the per-date lots of entries with several debits or credits.
        /// </summary>
        private const string UmDebitoParaUmCredito = "X";
        private const string VariosDebitosParaVariosCreditos = "V";

        public ExportacaoContabilDominioDTO Exporta(ExportacaoContabilDominioCommand command)
        {
            // The reset is needed because result is an instance field; without it a second call
            // would add to the previous totals and lines.
            result.NumeroDeLancamentos = 0;
            result.ValorTotal = 0;
            result.LancamentosPartidasDobradas = new List<string>();
            result.LancamentosPartidasSimples = new List<string>();

            //recupera lançamentos contábeis do período
            var lancamentos = command.Layout == "03" ?
                                  recuperaLancamentos(command.IdEmpresa, command.DataInicial, command.DataFinal) :
                                  recuperaLancamentosDePagamentosERecebimentos(command.IdEmpresa, command.DataInicial, command.DataFinal);

            //tratamentos dos lançamentos para os tipos de partidas
            var lancamentosPassiveisDePartidasDobradas = extraiLancamentosPassiveisDeFormacaoDePartidasDobradas(lancamentos);
            // An entry whose debit and credit counts are both at most one but not both one, such
            // as one with no credits, matches neither filter and is left out of the export.
            var lancamentosNaoPassiveisDePartidasDobradas = extraiLancamentosNaoPassiveisDeFormacaoDePartidasDobradas(lancamentos);

            //Formatação dos tipos de partidas e adição ao arquivo de retorno
            if (lancamentosPassiveisDePartidasDobradas.Any()) carregaPartidasDobradas(command, lancamentosPassiveisDePartidasDobradas);
            // Each loader runs only when its group is non-empty, so in layout 03 a group with no
            // entries gets no header or trailer record and its list stays empty.
            if (lancamentosNaoPassiveisDePartidasDobradas.Any()) carregaPartidasSimples(command, lancamentosNaoPassiveisDePartidasDobradas);

            return result;
        }

        /// <summary>
        /// Writes one lot per entry, with lot numbers counting up from 1 and the line sequence
        /// restarting at zero for each lot. With the input Exporta gives, every entry has one
        /// debit, so the ternary below always picks montaPartidasDeUmDebitoParaMuitosCreditos and
        /// each lot holds one line record. In layout 03 this list is wrapped in its own 01 header
        /// and 99 trailer.
        /// </summary>
        private void carregaPartidasDobradas(ExportacaoContabilDominioCommand command, IEnumerable<LancamentoContabilBO> lancamentos)
        {
            if (command.Layout == "03") result.LancamentosPartidasDobradas.Add(montaCabecalhoDoArquivoLayout03(command));

            var numeroDoLote = 1;
            var sequenciaLancamento = 0;

            foreach (var lancamento in lancamentos)
            {
                // numeroDoLote is only incremented on the layout 03 path; the 6000 header carries
                // no lot number or date.
                string cabecalhoLote = command.Layout == "03" ? montaCabecalhoDoLoteLayout03(command, lancamento.DataReferencia.Value, numeroDoLote++, UmDebitoParaUmCredito) : montaCabecalhoDoLoteLayout6000(UmDebitoParaUmCredito);

                result.LancamentosPartidasDobradas.Add(cabecalhoLote);
                sequenciaLancamento = 0;
                var partidas = lancamento.Debitos.Count > 1 ? montaPartidasDeUmCreditoParaMuitosDebitos(lancamento, ref sequenciaLancamento, command) : montaPartidasDeUmDebitoParaMuitosCreditos(lancamento, ref sequenciaLancamento, command);
                result.LancamentosPartidasDobradas.AddRange(partidas);
                // NumeroDeLancamentos counts line records, not entries, while ValorTotal adds each
                // entry's Valor once; both keep running into the other loader, since they share
                // result.
                result.NumeroDeLancamentos += partidas.Count;
                result.ValorTotal += lancamento.Valor.Value;
            }

            if (command.Layout == "03") result.LancamentosPartidasDobradas.Add(montaFinalizadorDoArquivoLayout03());
        }

        /// <summary>
        /// Groups entries into one lot per reference date; ToLookup keeps keys in first-seen order,
        /// which follows the date sorting done at retrieval. Within one date the sequence continues
        /// across entries, e.g. two entries with 3 and 2 lines get numbers 1-3 and 4-5 in the same
        /// lot.
        /// </summary>
        private void carregaPartidasSimples(ExportacaoContabilDominioCommand command, IEnumerable<LancamentoContabilBO> lancamentos)
        {
            if (command.Layout == "03") result.LancamentosPartidasSimples.Add(montaCabecalhoDoArquivoLayout03(command));

            // Keys are exact DateTime values, so entries on the same day with different time parts
            // form separate lots, and a null DataReferencia throws here.
            var lancamentosPorData = lancamentos.ToLookup(p => p.DataReferencia.Value);
            var numeroDoLote = 1;
            var sequenciaLancamento = 0;

            foreach (var lancamentoPorData in lancamentosPorData)
            {
                var data = lancamentoPorData.Key;
                string cabecalhoLote = command.Layout == "03" ? montaCabecalhoDoLoteLayout03(command, data, numeroDoLote++, VariosDebitosParaVariosCreditos) : montaCabecalhoDoLoteLayout6000(VariosDebitosParaVariosCreditos);

                result.LancamentosPartidasSimples.Add(cabecalhoLote);
                var listaDeLancamentos = lancamentoPorData.ToList();
                sequenciaLancamento = 0;

                foreach (var lancamento in listaDeLancamentos)
                {
                    var partidas = montaPartidasSimples(lancamento, ref sequenciaLancamento, command);
                    result.LancamentosPartidasSimples.AddRange(partidas);
                    result.NumeroDeLancamentos += partidas.Count;
                    result.ValorTotal += lancamento.Valor.Value;
                }
            }

            if (command.Layout == "03") result.LancamentosPartidasSimples.Add(montaFinalizadorDoArquivoLayout03());
        }

        /// <summary>
        /// Pairs the first credit's account with every debit, emitting one line per debit that
        /// carries that debit's own amount; further credits are not read. sequenciaLancamento is
        /// passed by ref so the caller's counter advances by the number of debits.
        /// </summary>
        private List<string> montaPartidasDeUmCreditoParaMuitosDebitos(LancamentoContabilBO lancamento, ref int sequenciaLancamento, ExportacaoContabilDominioCommand command)
        {
            List<string> partidasDeUmCreditoParaMuitosDebitos = new List<string>();

            var creditoDaPartida = lancamento.Creditos.First();
            // Account code rule shared by every line builder: ClassificacaoDestino when it parses
            // as an integer, otherwise CodigoReduzido.
            var codigoDoEstruturalDoCredito = creditoDaPartida.ContaContabil.ClassificacaoDestino.IsInt() ? creditoDaPartida.ContaContabil.ClassificacaoDestino.ToInt() : creditoDaPartida.ContaContabil.CodigoReduzido;

            foreach (var debitoDaPartida in lancamento.Debitos)
            {
                sequenciaLancamento++;
                var codigoDoEstruturalDoDebito = debitoDaPartida.ContaContabil.ClassificacaoDestino.IsInt() ? debitoDaPartida.ContaContabil.ClassificacaoDestino.ToInt() : debitoDaPartida.ContaContabil.CodigoReduzido;
                var valor = debitoDaPartida.ValorDebito.Value;

                // History is the entry history, a space, then the item history, so an empty item
                // history still leaves a trailing space.
                var historico = string.Concat(lancamento.Historico, " ", debitoDaPartida.Historico);

                var partidaFormatada = command.Layout == "03" ?
                                           formataPartidaLayout03(sequenciaLancamento, codigoDoEstruturalDoDebito, codigoDoEstruturalDoCredito, valor, historico, command.CodigoDaFilial) :
                                           formataPartidaLayout6100(lancamento.DataReferencia.Value, codigoDoEstruturalDoDebito, codigoDoEstruturalDoCredito, valor, historico);

                partidasDeUmCreditoParaMuitosDebitos.Add(partidaFormatada);
            }

            return partidasDeUmCreditoParaMuitosDebitos;
        }

        /// <summary>
        /// Mirror of the method above: the first debit's account is reused on each credit line, and
        /// each line takes that credit's amount.
        /// </summary>
        private List<string> montaPartidasDeUmDebitoParaMuitosCreditos(LancamentoContabilBO lancamento, ref int sequenciaLancamento, ExportacaoContabilDominioCommand command)
        {
            List<string> partidasDeUmDebitoParaMuitosCreditos = new List<string>();

            var debitoDaPartida = lancamento.Debitos.First();
            var codigoDoEstruturalDoDebito = debitoDaPartida.ContaContabil.ClassificacaoDestino.IsInt() ? debitoDaPartida.ContaContabil.ClassificacaoDestino.ToInt() : debitoDaPartida.ContaContabil.CodigoReduzido;

            foreach (var creditoDaPartida in lancamento.Creditos)
            {
                sequenciaLancamento++;
                var codigoDoEstruturalDoCredito = creditoDaPartida.ContaContabil.ClassificacaoDestino.IsInt() ? creditoDaPartida.ContaContabil.ClassificacaoDestino.ToInt() : creditoDaPartida.ContaContabil.CodigoReduzido;
                var valor = creditoDaPartida.ValorCredito.Value;

                var historico = string.Concat(lancamento.Historico, " ", creditoDaPartida.Historico);

                var partidaFormatada = command.Layout == "03" ?
                                           formataPartidaLayout03(sequenciaLancamento, codigoDoEstruturalDoDebito, codigoDoEstruturalDoCredito, valor, historico, command.CodigoDaFilial) :
                                           formataPartidaLayout6100(lancamento.DataReferencia.Value, codigoDoEstruturalDoDebito, codigoDoEstruturalDoCredito, valor, historico);

                partidasDeUmDebitoParaMuitosCreditos.Add(partidaFormatada);
            }

            return partidasDeUmDebitoParaMuitosCreditos;
        }

        /// <summary>
        /// Emits one line per item in Partidas, with the account in the debit or the credit slot
        /// according to IsDebito and IsCredito and 0 in the other slot. An item flagged as neither
        /// gets 0 in both slots and takes ValorCredito as its value.
        /// </summary>
        private List<string> montaPartidasSimples(LancamentoContabilBO lancamento, ref int sequenciaLancamento, ExportacaoContabilDominioCommand command)
        {
            List<string> partidasDeUmDebitoParaMuitosCreditos = new List<string>();

            foreach (var partidaDoLancamento in lancamento.Partidas)
            {
                sequenciaLancamento++;
                var codigoDoEstrutural = partidaDoLancamento.ContaContabil.ClassificacaoDestino.IsInt() ? partidaDoLancamento.ContaContabil.ClassificacaoDestino.ToInt() : partidaDoLancamento.ContaContabil.CodigoReduzido;
                var codigoDoEstruturalDoDebito = partidaDoLancamento.IsDebito ? codigoDoEstrutural : 0;
                var codigoDoEstruturalDoCredito = partidaDoLancamento.IsCredito ? codigoDoEstrutural : 0;
                var valor = partidaDoLancamento.IsDebito ? partidaDoLancamento.ValorDebito.Value : partidaDoLancamento.ValorCredito.Value;

                var historico = string.Concat(lancamento.Historico, " ", partidaDoLancamento.Historico);

                var partidaFormatada = command.Layout == "03" ?
                                          formataPartidaLayout03(sequenciaLancamento, codigoDoEstruturalDoDebito, codigoDoEstruturalDoCredito, valor, historico, command.CodigoDaFilial) :
                                          formataPartidaLayout6100(lancamento.DataReferencia.Value, codigoDoEstruturalDoDebito, codigoDoEstruturalDoCredito, valor, historico);

                partidasDeUmDebitoParaMuitosCreditos.Add(partidaFormatada);
            }

            return partidasDeUmDebitoParaMuitosCreditos;
        }

        /// <summary>
        /// Loads the company's entries for the period, drops forecast entries and sorts by
        /// reference date; that order is what makes lots in both loaders come out in ascending
        /// date. Associa is called on the materialized list before it is returned.
        /// </summary>
        private List<LancamentoContabilBO> recuperaLancamentos(int idEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var lancamentos = repositorio.LancamentosContabeis.Lista(idEmpresa, dataInicial, dataFinal)
                .Where(lancamento => !lancamento.IsPrevisao)
                .OrderBy(lancamento => lancamento.DataReferencia)
                .ToList();

            repositorio.Associa(lancamentos);

            return lancamentos;
        }

        /// <summary>
        /// Same query as recuperaLancamentos but limited to entries whose Origem is one of the
        /// three listed names, used for every layout other than 03. List.Contains on strings uses
        /// ordinal equality, so the match is exact and case-sensitive.
        /// </summary>
        private List<LancamentoContabilBO> recuperaLancamentosDePagamentosERecebimentos(int idEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            List<string> origens = new List<string> { "Adiantamento", "MovimentacaoFinanceira", "RecebimentoDeTitulo" };
            var lancamentos = repositorio.LancamentosContabeis.Lista(idEmpresa, dataInicial, dataFinal)
                .Where(lancamento => !lancamento.IsPrevisao && origens.Contains(lancamento.Origem))
                .OrderBy(lancamento => lancamento.DataReferencia)
                .ToList();

            repositorio.Associa(lancamentos);

            return lancamentos;
        }

        private List<LancamentoContabilBO> extraiLancamentosPassiveisDeFormacaoDePartidasDobradas(IEnumerable<LancamentoContabilBO> lancamentos)
        {
            var lancamentosPassiveisDePartidasDobradas = lancamentos.Where(lancamento => lancamento.Debitos.Count == 1 && lancamento.Creditos.Count == 1);
            return lancamentosPassiveisDePartidasDobradas.ToList();
        }

        private List<LancamentoContabilBO> extraiLancamentosNaoPassiveisDeFormacaoDePartidasDobradas(IEnumerable<LancamentoContabilBO> lancamentos)
        {
            var lancamentosPassiveisDePartidasSimples = lancamentos.Where(lancamento => lancamento.Debitos.Count > 1 || lancamento.Creditos.Count > 1);
            return lancamentosPassiveisDePartidasSimples.ToList();
        }

        #region Formatação 03
        /// <summary>
        /// Fixed-width detail record of 2 + 7 + 7 + 7 + 15 + 7 + 512 + 7 + 100 characters, 664 in
        /// total when every value fits its width.
        /// </summary>
        private string formataPartidaLayout03(int sequenciaLancamento, int contaDebito, int contaCredito, decimal valor, string historico, int codigoDaFilial)
        {
            const string tipoRegistro = "03";
            // The "0000000" format zero-pads to 7 digits but does not truncate, so a number above
            // 9999999 widens the field and shifts the ones after it.
            var numeroLancamento = sequenciaLancamento.ToString("0000000");
            var codigoDebito = contaDebito.ToString("0000000");
            var codigoCredito = contaCredito.ToString("0000000");
            // Thirteen integer and two decimal digits with the separator removed give 15 digits
            // with implied cents: 1234.5 becomes 0000000001234.50 and then 000000000123450. Both
            // '.' and ',' are stripped, so the result is the same whichever separator the current
            // culture uses.
            var valorLancamento = valor.ToString("0000000000000.00").Replace(".", "").Replace(",", "");
            var codigoHistoricoPadrao = "0000000";
            // PadRight only pads, so a history longer than 512 characters is kept whole and pushes
            // the later fields right.
            var textoHistorico = historico.PadRight(512);
            var codigoDaFilialPadronizado = codigoDaFilial.ToString("0000000");
            var espacoEmBranco = new string(' ', 100);

            var result = string.Concat(tipoRegistro, numeroLancamento, codigoDebito, codigoCredito, valorLancamento, codigoHistoricoPadrao, textoHistorico, codigoDaFilialPadronizado, espacoEmBranco);
            return result;
        }
        #endregion

        /// <summary>
        /// File header record 01, built from the company looked up by IdEmpresa; a missing company
        /// throws and ends the whole export.
        /// </summary>
        private string montaCabecalhoDoArquivoLayout03(ExportacaoContabilDominioCommand command)
        {
            const string tipoRegistro = "01";
            var empresa = repositorio.Empresas.ConsultaEmpresa(command.IdEmpresa);
            if (empresa == null) throw new Exception("Empresa não encontrada!");
            empresa.Repositorio = empresa.Repositorio ?? repositorio;
            var codigoEmpresa = command.CodigoDaEmpresa.ToString("0000000");
            var cnpjMatriz = empresa.CnpjCpfSemFormatacao;
            var dataInicial = command.DataInicial.ToString("dd/MM/yyyy");
            var dataFinal = command.DataFinal.ToString("dd/MM/yyyy");
            const string espacoEmBranco = "0500000117";

            var result = string.Concat(tipoRegistro, codigoEmpresa, cnpjMatriz, dataInicial, dataFinal, "N", espacoEmBranco);
            return result;
        }

        /// <summary>
        /// Lot header 02 holds the lot number, the X or V lot type, the lot date, the user name
        /// padded to 30 characters and 100 spaces. NomeDoUsuario must not be null, and a name
        /// longer than 30 characters is not cut.
        /// </summary>
        private string montaCabecalhoDoLoteLayout03(ExportacaoContabilDominioCommand command, DateTime dataReferencia, int numeroDoLote, string tipoDoLancamento)
        {
            const string tipoRegistro = "02";
            var numeroDoLoteFormatado = numeroDoLote.ToString("0000000");
            var dataDoLancamento = dataReferencia.ToString("dd/MM/yyyy");
            var nomeDoUsuario = command.NomeDoUsuario.PadRight(30);
            var preechimentoLivre = new string(' ', 100);

            var result = string.Concat(tipoRegistro, numeroDoLoteFormatado, tipoDoLancamento, dataDoLancamento, nomeDoUsuario, preechimentoLivre);
            return result;
        }

        /// <summary>
        /// Trailer record 99 followed by 98 nines, 100 characters in all, written once at the end
        /// of each list in layout 03.
        /// </summary>
        private string montaFinalizadorDoArquivoLayout03()
        {
            const string tipoRegistro = "99";
            var repeteNove = new string('9', 98);

            var result = string.Concat(tipoRegistro, repeteNove);
            return result;
        }

        #region Formatação 6100
        /// <summary>
        /// Pipe-delimited detail record 6100 holding the date, debit code, credit code, amount, an
        /// empty field, the history and three empty trailing fields.
        /// </summary>
        private string formataPartidaLayout6100(DateTime dataReferencia, int contaDebito, int contaCredito, decimal valor, string historico)
        {
            var data = dataReferencia.ToString("dd/MM/yyyy");
            var codigoDebito = contaDebito.ToString("0000000");
            var codigoCredito = contaCredito.ToString("0000000");
            // Only '.' is stripped here, so under a comma decimal separator 1234.5 gives
            // 0000000001234,50, while under a '.' culture it gives 000000000123450.
            var valorLancamento = valor.ToString("0000000000000.00").Replace(".", "");

            var result = string.Concat("6100|", data, "|", codigoDebito, "|", codigoCredito, "|", valorLancamento, "||", historico, "|||");
            return result;
        }

        /// <summary>
        /// Lot header for the pipe layout carries only the lot type, e.g. 6000|X|||.
        /// </summary>
        private string montaCabecalhoDoLoteLayout6000(string tipoDoLancamento)
        {
            var result = string.Concat("6000|", tipoDoLancamento, "|||");
            return result;
        }
        #endregion
    }
}

/*
 * Reads livestock movement data for the reader's callers: one movement with its animal items and
 * linked invoices, filtered movement lists, per-animal movement counts, and headcounts and stock
 * lists for a location on a date. Private query properties hold composable LINQ projections over
 * the `Db` tables. The public methods narrow those queries with `Where` and run them with
 * `ToList`, `FirstOrDefault` or `Sum`. `ConsultaMovimento` finds the movement header first, then
 * hands the same DTO instance to a small builder that fills its item and invoice lists in place.
 * Every list that goes through `QueryMovimentosDeRebanho` is limited to the companies returned by
 * `EmpresaRepository`.
 */
using System.Collections.Generic;
using System.Linq;

using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.Repository;

using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class MovimentoDeRebanhoReader : RepositoryBase
    {
        /// <summary>
        /// Each movement item row is inner-joined to its animal and that animal's breed. An item
        /// whose animal or breed has no matching row is left out of the result, not returned with
        /// empty animal data. The query runs only when a caller narrows it and materializes it, as
        /// `ConsultaMovimento` does by filtering on `IdMovimento`.
        /// </summary>
        private IQueryable<MovimentoDeRebanhoDTO.Item> QueryItens => from movimento in Db.GetTable<MovimentoDeAnimalEntity>()
                                                                        join animal in Db.GetTable<AnimalEntity>() on movimento.IdAnimal equals animal.Id
                                                                        join raca in Db.GetTable<RacaAnimalEntity>() on animal.IdRaca equals raca.Id
                                                                        select new MovimentoDeRebanhoDTO.Item
                                                                        {
                                                                            Animal = new AnimalDTO
                                                                            {
                                                                                Codigo = animal.Codigo,
                                                                                Codigo2 = animal.Codigo2,
                                                                                Codigo3 = animal.Codigo3,
                                                                                Categoria = animal.Categoria,
                                                                                Id = movimento.IdAnimal,
                                                                                IdRaca = animal.IdRaca,
                                                                                NomeDaRaca = raca.Nome,
                                                                                Procedencia = animal.Procedencia
                                                                            },
                                                                            FaixaEtaria = movimento.FaixaEtaria,
                                                                            Id = movimento.Id,
                                                                            Idade = movimento.Idade,
                                                                            IdMovimento = movimento.IdMovimento,
                                                                            Observacoes = movimento.Observacoes,
                                                                            Peso = movimento.Peso,
                                                                            PesoCarcaca = movimento.PesoCarcaca,
                                                                            RendimentoCarcaca = movimento.RendimentoCarcaca,
                                                                            Valor = movimento.Valor,
                                                                            ValorFrete = movimento.ValorFrete,
                                                                            ValorComissao = movimento.ValorComissao
                                                                        };

        /// <summary>
        /// Projects the consolidated animal view into stock rows, one per animal as the view
        /// provides them. Entry and exit dates stay in the projection so `ListaAnimaisEmEstoque`
        /// can test them against a reference date.
        /// </summary>
        private IQueryable<AnimaisDTO.Animal> QueryAnimais => from animal in Db.GetTable<MovimentoConsolidadoDeAnimalDBView>()
                                                                    select new AnimaisDTO.Animal
                                                                    {
                                                                        NomeDaCategoria = animal.CategoriaDoAnimal,
                                                                        Codigo = animal.CodigoDoAnimal,
                                                                        Codigo2 = animal.Codigo2DoAnimal,
                                                                        Codigo3 = animal.Codigo3DoAnimal,
                                                                        CodigoAntigo = animal.CodigoAntigo,
                                                                        DataDaEntrada = animal.DataDaEntrada,
                                                                        DataDaSaida = animal.DataDaSaida,
                                                                        DataDaPesagem = animal.DataDaUltimaPesagem,
                                                                        Id = animal.IdAnimal,
                                                                        IdLocal = animal.IdLocal,
                                                                        IdRaca = animal.IdRaca,
                                                                        NomeDaRaca = animal.NomeDaRaca,
                                                                        Peso = animal.UltimoPeso == null ? 0 : (decimal)animal.UltimoPeso,
                                                                        Procedencia = animal.Procedencia,
                                                                        Valor = (decimal)animal.ValorDeEntrada
                                                                    };

        /// <summary>
        /// Links each movement to the exit invoices tied to it, joining through the invoice to the
        /// customer's name. Inner joins drop a link whose invoice or customer row is missing.
        /// `ListaMovimentosVinculadosANotaDeSaida` uses it only to collect movement ids for one
        /// invoice.
        /// </summary>
        private IQueryable<NotaDeSaida> QueryNotasDeSaida => from relacao in Db.GetTable<MovimentoDeRebanhoNotaFiscalDeSaidaEntity>()
                                                                join nota in Db.GetTable<NotaFiscalDeSaidaEntity>() on relacao.IdNota equals nota.Id
                                                                join cliente in Db.GetTable<ClienteFornecedorEntity>() on nota.IdCliente equals cliente.Id
                                                                select new NotaDeSaida
                                                                {
                                                                    IdMovimento = relacao.IdMovimento,
                                                                    IdNota = relacao.IdNota,
                                                                    NomeDoCliente = cliente.Nome,
                                                                    NumeroDaNota = nota.NumeroNotaFiscal
                                                                };

        /// <summary>
        /// Same shape as `QueryNotasDeSaida`, but for supplier invoices. The supplier is joined
        /// through the invoice's `IdFornecedor`, and the invoice number here is read into an int
        /// rather than a string.
        /// </summary>
        private IQueryable<NotaDeFornecedor> QueryNotasDeFornecedores => from relacao in Db.GetTable<MovimentoDeRebanhoNotaFiscalDeFornecedorEntity>()
                                                                            join nota in Db.GetTable<NotaFiscalDeFornecedorEntity>() on relacao.IdNota equals nota.Id
                                                                            join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on nota.IdFornecedor equals fornecedor.Id
                                                                            select new NotaDeFornecedor
                                                                            {
                                                                                IdMovimento = relacao.IdMovimento,
                                                                                IdNota = relacao.IdNota,
                                                                                NomeDoFornecedor = fornecedor.Nome,
                                                                                NumeroDaNota = nota.NumeroNotaFiscal
                                                                            };

        /// <summary>
        /// Collapses the per-row movement view into one summary per movement. Rows that share all
        /// eleven header fields form one group, and their entry and exit counts, weights and values
        /// are summed. For example, two view rows of the same movement with
        /// `NumeroDeAnimaisEntrada` 3 and 2 give one `Movimento` with 5. Rows whose company is not
        /// in `IdsEmpresasPermitidas` are dropped before grouping, so every list built on this
        /// query is restricted to permitted companies.
        /// </summary>
        public IQueryable<MovimentosDeRebanhoDTO.Movimento> QueryMovimentosDeRebanho => from movimento in Db.GetTable<MovimentoDeAnimalDBView>()
                                                                                        .Where(movimento => IdsEmpresasPermitidas.Contains(movimento.IdEmpresa))
                                                                                        group movimento by new
                                                                                        {
                                                                                            movimento.Data,
                                                                                            movimento.IdMovimentoDeRebanho,
                                                                                            movimento.IdLocal,
                                                                                            movimento.NomeDoLocal,
                                                                                            movimento.IdTipoDeMovimento,
                                                                                            movimento.Natureza,
                                                                                            movimento.NumeroDaGTA,
                                                                                            movimento.IdEmpresaGTA,
                                                                                            movimento.NomeDaEmpresaGTA,
                                                                                            movimento.NumeroDocumento,
                                                                                            movimento.IdTransferencia
                                                                                        } into grupo
                                                                                        select new MovimentosDeRebanhoDTO.Movimento
                                                                                        {
                                                                                            Data = grupo.Key.Data,
                                                                                            IdEmpresaGTA = grupo.Key.IdEmpresaGTA,
                                                                                            IdMovimento = grupo.Key.IdMovimentoDeRebanho,
                                                                                            IdLocal = grupo.Key.IdLocal,
                                                                                            NomeDoLocal = grupo.Key.NomeDoLocal,
                                                                                            IdTipoDeMovimento = grupo.Key.IdTipoDeMovimento,
                                                                                            Natureza=grupo.Key.Natureza,
                                                                                            IdTransferencia = grupo.Key.IdTransferencia,
                                                                                            NumeroDaGTA = grupo.Key.NumeroDaGTA,
                                                                                            NomeDaEmpresaGTA = grupo.Key.NomeDaEmpresaGTA,
                                                                                            NumeroDocumento = grupo.Key.NumeroDocumento,
                                                                                            NumeroDeAnimaisEntrada = grupo.Sum(m => m.NumeroDeAnimaisEntrada),
                                                                                            NumeroDeAnimaisSaida = grupo.Sum(m => m.NumeroDeAnimaisSaida),
                                                                                            PesoEntrada = grupo.Sum(m => m.PesoEntrada),
                                                                                            PesoSaida = grupo.Sum(m => m.PesoSaida),
                                                                                            ValorEntrada = grupo.Sum(m => m.ValorEntrada),
                                                                                            ValorSaida = grupo.Sum(m => m.ValorSaida)
                                                                                        };

        /// <summary>
        /// A new `EmpresaRepository` is created and queried each time this property is read. Each
        /// evaluation of `QueryMovimentosDeRebanho` therefore fetches a fresh list of permitted
        /// company ids.
        /// </summary>
        private List<int> IdsEmpresasPermitidas => new EmpresaRepository().ListaIdsDasEmpresasPermitidas();

        public MovimentoDeRebanhoDTO ConsultaMovimento(int idMovimento)
        {
            // Returns null when no movement has this id, before any item or invoice query runs.
            var movimento = QueryMovimentos.FirstOrDefault(m => m.Id == idMovimento);

            if (movimento == null) return null;

            // The builder keeps a reference to this same DTO and writes its lists into it, so the
            // `movimento` returned at the end carries everything the builder loaded.
            var builder = new MovimentoDeRebanhoBuilder(movimento);

            var itens = QueryItens.Where(m => m.IdMovimento == idMovimento);
            builder.CarregaItens(itens);

            // Exit invoices are loaded only for exit movements and supplier invoices only for
            // entry movements. If both flags were true, both lists would be filled. If neither is,
            // both invoice lists keep whatever the header query left in them.
            if (movimento.IsSaida)
            {
                var queryNotasDeSaidaVinculadas = QueryNotasDeSaidaVinculadas.Where(n => n.IdMovimento == idMovimento);
                builder.CarregaNotasDeSaida(queryNotasDeSaidaVinculadas);
            }

            if (movimento.IsEntrada)
            {
                var queryNotasDeFornecedoresVinculadas = QueryNotasDeFornecedoresVinculadas.Where(n => n.IdMovimento == idMovimento);
                builder.CarregaNotasDeFornecedores(queryNotasDeFornecedoresVinculadas);
            }

            return movimento;
        }

        /// <summary>
        /// Resolves the movements linked to one supplier invoice in two round trips. The first
        /// collects the linked movement ids into a list, and the second fetches the summarized
        /// movements whose id is in that list. An invoice with no links gives an empty id list and
        /// so an empty result. A linked movement of a company outside the permitted set is also
        /// left out, because `QueryMovimentosDeRebanho` filters it away.
        /// </summary>
        public List<MovimentosDeRebanhoDTO.Movimento> ListaMovimentosVinculadosANotaDeFornecedor(int idNota)
        {
            var idsMovimentos = QueryNotasDeFornecedores.Where(n => n.IdNota == idNota)
                                                        .Select(m => m.IdMovimento)
                                                        .ToList();

            var movimentos = QueryMovimentosDeRebanho.Where(m => idsMovimentos.Contains(m.IdMovimento))
                                                     .ToList();

            return movimentos;
        }

        /// <summary>
        /// Same two-step lookup as `ListaMovimentosVinculadosANotaDeFornecedor`, but through the
        /// exit-invoice link table. The result is empty when the invoice has no linked movements or
        /// none of them belongs to a permitted company.
        /// </summary>
        public List<MovimentosDeRebanhoDTO.Movimento> ListaMovimentosVinculadosANotaDeSaida(int idNota)
        {
            var idsMovimentos = QueryNotasDeSaida.Where(n => n.IdNota == idNota)
                                                 .Select(m => m.IdMovimento)
                                                 .ToList();

            var movimentos = QueryMovimentosDeRebanho.Where(m => idsMovimentos.Contains(m.IdMovimento))
                                                     .ToList();

            return movimentos;
        }

        /// <summary>
        /// Filters the summarized movements by exact `Natureza` match and by a date range that
        /// includes both `dataInicial` and `dataFinal`. The result is sorted by date, and movements
        /// on the same date are ordered by id, so the order is repeatable.
        /// </summary>
        public List<MovimentosDeRebanhoDTO.Movimento> Lista(string natureza, System.DateTime dataInicial, System.DateTime dataFinal)
        {
            var query = QueryMovimentosDeRebanho;

            query = query.Where(m => m.Natureza == natureza);
            query = query.Where(m => m.Data >= dataInicial);
            query = query.Where(m => m.Data <= dataFinal);
            query = query.OrderBy(m => m.Data).ThenBy(m => m.IdMovimento);

            return query.ToList();
        }

        /// <summary>
        /// Computes the animal balance at a location up to and including `data`. Every view row
        /// contributes entries minus exits, and the results are summed. For example, rows (10 in, 0
        /// out) and (0 in, 3 out) give 7. A row with a null entry or exit count is skipped, not
        /// treated as zero. This reads the view directly, so the permitted-company filter used by
        /// `QueryMovimentosDeRebanho` does not apply here.
        /// </summary>
        public int ConsultaNumeroDeAnimais(int idLocal, System.DateTime data)
        {
            var queryMovimentos = Db.GetTable<MovimentoDeAnimalDBView>().Where(movimento => movimento.IdLocal == idLocal
                                                                                            && movimento.Data <= data
                                                                                            && movimento.NumeroDeAnimaisEntrada != null
                                                                                            && movimento.NumeroDeAnimaisSaida != null)
                                                                        .Select(movimento => (int)movimento.NumeroDeAnimaisEntrada
                                                                                             - (int)movimento.NumeroDeAnimaisSaida);
            int numDeAnimais;

            // Any exception from running the sum is caught and the balance becomes 0. That
            // includes a failure that may come from summing an empty match set.
            try
            {
                numDeAnimais = queryMovimentos.Sum();
            }
            catch 
            {
                numDeAnimais = 0;
            }

            return numDeAnimais;
        }

        /// <summary>
        /// Counts movement item rows per animal and returns pairs of (animal id, count). Animals
        /// with no movements do not appear in the result, rather than appearing with a zero count.
        /// Because rows are grouped by animal id, a repeated id in `idsAnimais` still yields only
        /// one pair.
        /// </summary>
        public List<KeyValuePair<int, int>> ListaContagemDeMovimentosPorAnimal(IEnumerable<int> idsAnimais)
        {
            var consulta = from movimento in Db.GetTable<MovimentoDeAnimalEntity>()
                           where idsAnimais.Contains(movimento.IdAnimal)
                           group movimento by movimento.IdAnimal into grupo
                           select new KeyValuePair<int, int>(grupo.Key, grupo.Count());

            return consulta.ToList();
        }

        /// <summary>
        /// An animal counts as in stock on `data` if it entered on or before that date and either
        /// has no exit date or leaves after it. With an entry on day 1 and an exit on day 10, the
        /// animal is listed for `data` = day 9 but not for day 10. The matching rows are
        /// materialized first, then `Normaliza` runs on the filled DTO before it is returned.
        /// </summary>
        public AnimaisDTO ListaAnimaisEmEstoque(int idLocal, System.DateTime data)
        {
            var queryAnimais = QueryAnimais.Where(animal => animal.IdLocal == idLocal
                                                            && animal.DataDaEntrada <= data
                                                            && (animal.DataDaSaida == null || animal.DataDaSaida > data));

            var animaisDTO = new AnimaisDTO { Animais = queryAnimais.ToList() };

            animaisDTO.Normaliza();

            return animaisDTO;
        }

        /// <summary>
        /// Projection target for `QueryNotasDeSaida`. The list methods read only `IdMovimento` from
        /// it. The invoice number is held as a string here, unlike `NotaDeFornecedor`.
        /// </summary>
        private class NotaDeSaida
        {
            public int IdMovimento { get; set; }
            public int IdNota { get; set; }
            public string NumeroDaNota { get; set; }
            public string NomeDoCliente { get; set; }
        }

        /// <summary>
        /// Projection target for `QueryNotasDeFornecedores`, matching `NotaDeSaida` except that the
        /// invoice number is an int and the party is a supplier.
        /// </summary>
        private class NotaDeFornecedor
        {
            public int IdMovimento { get; set; }
            public int IdNota { get; set; }
            public int NumeroDaNota { get; set; }
            public string NomeDoFornecedor { get; set; }
        }

        /// <summary>
        /// Fills the collections of one `MovimentoDeRebanhoDTO` that a caller already holds. Each
        /// load method runs its query at once with `ToList` and replaces the matching list on the
        /// DTO. Calling a method twice keeps only the last result.
        /// </summary>
        private class MovimentoDeRebanhoBuilder
        {
            private readonly MovimentoDeRebanhoDTO movimento;

            public MovimentoDeRebanhoBuilder(MovimentoDeRebanhoDTO movimento)
            {
                this.movimento = movimento;
            }

            /// <summary>
            /// Replaces `Itens` with the query's rows. An empty query leaves an empty list, not
            /// null.
            /// </summary>
            public void CarregaItens(IQueryable<MovimentoDeRebanhoDTO.Item> queryItens)
            {
                movimento.Itens = queryItens.ToList();
            }

            /// <summary>
            /// Runs the query and replaces `NotasDeFornecedores`. `ConsultaMovimento` calls this
            /// only for entry movements.
            /// </summary>
            public void CarregaNotasDeFornecedores(IQueryable<MovimentoDeRebanhoDTO.NotaFiscalVinculada> queryNotasDeFornecedores)
            {
                movimento.NotasDeFornecedores = queryNotasDeFornecedores.ToList();
            }

            /// <summary>
            /// Runs the query and replaces `NotasDeSaida`. `ConsultaMovimento` calls this only for
            /// exit movements.
            /// </summary>
            public void CarregaNotasDeSaida(IQueryable<MovimentoDeRebanhoDTO.NotaFiscalVinculada> queryNotasDeSaida)
            {
                movimento.NotasDeSaida = queryNotasDeSaida.ToList();
            }
        }
    }
}

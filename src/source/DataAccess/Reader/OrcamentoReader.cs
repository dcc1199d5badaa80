/*
 * Reads Orcamento records from the database for two uses: a list of Orcamentos filtered by the
 * session user's permitted business units, and one fully loaded Orcamento with its related
 * companies, units, cost centres and per-account values. The private IQueryable properties only
 * build deferred queries over Db tables. The public methods run those queries and shape the
 * results in memory. ConsultaOrcamento drives the private Builder in a fixed order: construct it,
 * check for null, load the relations, call CarregaContas before CarregaVerbas, then calculate. A
 * separate query totals cash entries by account and month for given companies and cost centres.
 */
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.Administracao;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.interfaces;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using static Constants.Constants;
using DataAccess.Repository;

namespace DataAccess.Reader
{
    public partial class OrcamentoReader : BasicReader
    {
        /// <summary>
        /// Used only by ListaOrcamentos, to read the session user and that user's permitted unit
        /// ids.
        /// </summary>
        private readonly IRepositorio repositorio = new DataAccess.Context.Repositorio();

        #region QUERIES

        /// <summary>
        /// Each get builds a new deferred query that runs only when enumerated. Rows are ordered by
        /// Numero, then Versao, so the versions of one Numero come out together in ascending order.
        /// </summary>
        private IQueryable<OrcamentoProxy> QueryOrcamentosProxy
        {
            get
            {
                var query = from orcamento in Db.GetTable<OrcamentoEntity>()
                            orderby orcamento.Numero,
                                    orcamento.Versao
                            select new OrcamentoProxy()
                            {
                                Abrangencia = orcamento.Abrangencia,
                                DataFinal = orcamento.DataFinal,
                                DataInicial = orcamento.DataInicial,
                                Id = orcamento.Id,
                                Numero = orcamento.Numero,
                                Titulo = orcamento.Titulo,
                                Versao = orcamento.Versao
                            };

                return query;
            }
        }

        /// <summary>
        /// The same projection as QueryOrcamentosProxy, but into OrcamentoDTO, which is the type
        /// Builder fills in.
        /// </summary>
        private IQueryable<OrcamentoDTO> QueryOrcamentosDTO
        {
            get
            {
                var query = from orcamento in Db.GetTable<OrcamentoEntity>()
                            orderby orcamento.Numero,
                                    orcamento.Versao
                            select new OrcamentoDTO()
                            {
                                Abrangencia = orcamento.Abrangencia,
                                DataFinal = orcamento.DataFinal,
                                DataInicial = orcamento.DataInicial,
                                Id = orcamento.Id,
                                Numero = orcamento.Numero,
                                Titulo = orcamento.Titulo,
                                Versao = orcamento.Versao
                            };

                return query;
            }
        }

        /// <summary>
        /// An inner join, so a relation row whose IdEmpresa has no EmpresaEntity is dropped. The
        /// query is not filtered by Orcamento; callers add their own Where.
        /// </summary>
        private IQueryable<EmpresaRelacionada> QueryEmpresas
        {
            get
            {
                var query = from empresaRelacionada in Db.GetTable<RelacaoOrcamentoEmpresaEntity>()
                            join empresa in Db.GetTable<EmpresaEntity>()
                                on empresaRelacionada.IdEmpresa equals empresa.Id

                            select new EmpresaRelacionada()
                            {
                                IdEmpresa = empresaRelacionada.IdEmpresa,
                                IdOrcamento = empresaRelacionada.IdOrcamento,
                                RazaoSocial = empresa.RazaoSocial
                            };

                return query;
            }
        }

        /// <summary>
        /// Joins unit relations to unit names. ListaOrcamentos reads it unfiltered, for every
        /// Orcamento, and ConsultaOrcamento filters it to one Orcamento.
        /// </summary>
        private IQueryable<UnidadeRelacionada> QueryUnidades
        {
            get
            {
                var query = from unidadeRelacionada in Db.GetTable<RelacaoOrcamentoUnidadeDeNegocioEntity>()
                            join unidade in Db.GetTable<UnidadeDeNegocioEntity>()
                                on unidadeRelacionada.IdUnidade equals unidade.Id

                            select new UnidadeRelacionada()
                            {
                                IdOrcamento = unidadeRelacionada.IdOrcamento,
                                IdUnidade = unidadeRelacionada.IdUnidade,
                                Nome = unidade.Nome,
                            };

                return query;
            }
        }

        /// <summary>
        /// Joins against the CentroDeCusto table directly rather than an entity type; unmatched
        /// relation rows are dropped as in the other joins.
        /// </summary>
        private IQueryable<CentroRelacionado> QueryCentros
        {
            get
            {
                var query = from centroRelacionado in Db.GetTable<RelacaoOrcamentoCentroDeCustoEntity>()
                            join centro in Db.GetTable<CentroDeCusto>()
                                on centroRelacionado.IdCentro equals centro.Id

                            select new CentroRelacionado()
                            {
                                IdOrcamento = centroRelacionado.IdOrcamento,
                                IdCentro = centroRelacionado.IdCentro,
                                Nome = centro.Nome,
                            };

                return query;
            }
        }

        /// <summary>
        /// Stored value rows with twelve value columns each. CarregaVerbas keys them by IdConta, so
        /// one Orcamento can hold at most one row per account.
        /// </summary>
        private IQueryable<Verba> QueryVerbas
        {
            get
            {
                var query = from verba in Db.GetTable<VerbaDeOrcamentoEntity>()
                            select new Verba()
                            {
                                Id = verba.Id,
                                TimeStamp = verba.TimeStamp,
                                IdOrcamento = verba.IdOrcamento,
                                IdConta = verba.IdConta,
                                Valor01 = verba.Valor01,
                                Valor02 = verba.Valor02,
                                Valor03 = verba.Valor03,
                                Valor04 = verba.Valor04,
                                Valor05 = verba.Valor05,
                                Valor06 = verba.Valor06,
                                Valor07 = verba.Valor07,
                                Valor08 = verba.Valor08,
                                Valor09 = verba.Valor09,
                                Valor10 = verba.Valor10,
                                Valor11 = verba.Valor11,
                                Valor12 = verba.Valor12,
                            };

                return query;
            }
        }

        #endregion

        #region CARREGA

        /// <summary>
        /// Loads every Orcamento and every unit relation in two queries, then filters in memory. An
        /// Orcamento is kept if its Abrangencia is anything other than the unit-scoped text. If it
        /// is unit-scoped, it is kept only when all of its linked units are permitted. For example,
        /// linked units {3, 5} with permitted {3} drop the Orcamento, while permitted {3, 5, 7}
        /// keep it.
        /// </summary>
        public List<OrcamentoProxy> ListaOrcamentos()
        {
            var queryOrcamentos = QueryOrcamentosProxy.ToList();

            var usuario = repositorio.Usuarios.ConsultaUsuarioDaSessao();

            // Used as a set of ids. ToDictionary throws on a repeated key, so the permitted ids
            // must be distinct.
            var idsUnidadesPermitidas = repositorio.UnidadesDeNegocio.ListaIdsDasUnidadesPermitidas(usuario.Id).ToDictionary(u => u);

            // A lookup returns an empty sequence for a missing key, so an Orcamento with no unit
            // relations needs no special case.
            var lookupUnidades = QueryUnidades.ToLookup(u => u.IdOrcamento);

            var listaFiltrada = new List<OrcamentoProxy>();

            foreach (var orcamento in queryOrcamentos)
            {
                // An exact, case-sensitive string match. Any other spelling of the scope is
                // treated as not unit-scoped and always listed.
                if (orcamento.Abrangencia != "Por unidade de negócio") listaFiltrada.Add(orcamento);
                else
                {
                    var unidades = lookupUnidades[orcamento.Id];

                    // With no linked units the loop never runs and the check returns true, so such
                    // a unit-scoped Orcamento is listed.
                    if (TodasAsUnidadesSaoPermitidas(unidades)) listaFiltrada.Add(orcamento);
                }
            }

            return listaFiltrada;

            bool TodasAsUnidadesSaoPermitidas(IEnumerable<UnidadeRelacionada> unidadesDoOrcamento)
            {
                foreach (var unidade in unidadesDoOrcamento)
                {
                    if (!idsUnidadesPermitidas.ContainsKey(unidade.IdUnidade)) return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns null when no Orcamento has this id. Otherwise it returns the DTO with relation
        /// names and ids, one row per DRE group and account, stored values merged in, and the
        /// result of CalculaOrcamento.
        /// </summary>
        public OrcamentoDTO ConsultaOrcamento(int idOrcamento)
        {
            var builder = new Builder(QueryOrcamentosDTO.Where(o => o.Id == idOrcamento));

            // Every Carrega method dereferences Orcamento without a null check, so this early
            // return must come before them.
            if (builder.Orcamento == null) return null;

            builder.CarregaEmpresas(QueryEmpresas.Where(e => e.IdOrcamento == idOrcamento));
            builder.CarregaUnidades(QueryUnidades.Where(e => e.IdOrcamento == idOrcamento));
            builder.CarregaCentros(QueryCentros.Where(e => e.IdOrcamento == idOrcamento));

            // CarregaContas replaces Orcamento.Verbas with header and account rows. It must run
            // before CarregaVerbas, which only fills rows that already exist.
            builder.CarregaContas(new ContaContabilRepository().ListaContasDoDRE());

            builder.CarregaVerbas(QueryVerbas.Where(v => v.IdOrcamento == idOrcamento));

            // Runs last, so the calculation sees the merged stored values.
            builder.Orcamento.CalculaOrcamento();

            return builder.Orcamento;
        }

        #endregion CARREGA

        /// <summary>
        /// One row of the company relation join, used only for the display text and the id list.
        /// </summary>
        private class EmpresaRelacionada
        {
            public int IdEmpresa { get; set; }
            public int IdOrcamento { get; set; }
            public String RazaoSocial { get; set; }
        }

        private class UnidadeRelacionada
        {
            public int IdUnidade { get; set; }
            public int IdOrcamento { get; set; }
            public String Nome { get; set; }
        }

        private class CentroRelacionado
        {
            public int IdCentro { get; set; }
            public int IdOrcamento { get; set; }
            public String Nome { get; set; }
        }

        /// <summary>
        /// An in-memory copy of a stored value row. It is separate from OrcamentoDTO.Verba, which
        /// also holds the display rows.
        /// </summary>
        private class Verba
        {
            public Int32      Id { get; set; }
            public Byte[]   TimeStamp { get; set; }
            public Int32      IdOrcamento { get; set; }
            public Int32      IdConta { get; set; }
            public Decimal      Valor01 { get; set; }
            public Decimal      Valor02 { get; set; }
            public Decimal      Valor03 { get; set; }
            public Decimal      Valor04 { get; set; }
            public Decimal      Valor05 { get; set; }
            public Decimal      Valor06 { get; set; }
            public Decimal      Valor07 { get; set; }
            public Decimal      Valor08 { get; set; }
            public Decimal      Valor09 { get; set; }
            public Decimal      Valor10 { get; set; }
            public Decimal      Valor11 { get; set; }
            public Decimal      Valor12 { get; set; }
        }

        /// <summary>
        /// Assembles a single OrcamentoDTO in steps. Its Orcamento property is set once, in the
        /// constructor, and each later call mutates that same object.
        /// </summary>
        private class Builder
        {
            public OrcamentoDTO Orcamento { get; }

            public Builder(IEnumerable<OrcamentoDTO> queryOrcamento)
            {
                // FirstOrDefault runs the query. For an id filter this gives the single match or
                // null.
                Orcamento = queryOrcamento.FirstOrDefault();

                // Prepares the DTO's columns from its own NumeroDeMeses. The null-conditional
                // skips this when nothing was found.
                Orcamento?.CriaColunas(Orcamento.NumeroDeMeses);
            }

            public void CarregaEmpresas(IEnumerable<EmpresaRelacionada> queryEmpresas)
            {
                // Materialized once so that Count, First and the id projection all see the same
                // rows.
                var lista = queryEmpresas.ToList();

                // Builds a short label. No rows gives an empty string, one gives that name, and
                // three companies A, B, C give "A + 2". The query has no orderby, so which name
                // comes first depends on database order.
                switch (lista.Count)
                {
                    case 0: Orcamento.NomesDasEmpresas = string.Empty; break;
                    case 1: Orcamento.NomesDasEmpresas = lista.First().RazaoSocial; break;
                    default: Orcamento.NomesDasEmpresas = string.Format("{0} + {1}",
                                         lista.First().RazaoSocial, lista.Count - 1); break;
                }

                // The ids keep the same order as the rows used for the label.
                Orcamento.IdsEmpresas = lista.Select(e => e.IdEmpresa).ToList();
            }

            public void CarregaUnidades(IEnumerable<UnidadeRelacionada> queryUnidades)
            {
                var lista = queryUnidades.ToList();

                switch (lista.Count)
                {
                    // Same labelling rule as for companies. For example, two units X and Y give "X
                    // + 1".
                    case 0: Orcamento.NomesDasUnidadesDeNegocio = string.Empty; break;
                    case 1: Orcamento.NomesDasUnidadesDeNegocio = lista.First().Nome; break;
                    default: Orcamento.NomesDasUnidadesDeNegocio = string.Format("{0} + {1}",
                                         lista.First().Nome, lista.Count - 1); break;
                }

                Orcamento.IdsUnidadesDeNegocio = lista.Select(u => u.IdUnidade).ToList();
            }

            public void CarregaCentros(IEnumerable<CentroRelacionado> queryCentros)
            {
                var lista = queryCentros.ToList();

                switch (lista.Count)
                {
                    // Same labelling rule again, applied to cost centre names.
                    case 0: Orcamento.NomesDosCentrosDeCustos = string.Empty; break;
                    case 1: Orcamento.NomesDosCentrosDeCustos = lista.First().Nome; break;
                    default: Orcamento.NomesDosCentrosDeCustos = string.Format("{0} + {1}",
                                         lista.First().Nome, lista.Count - 1); break;
                }

                Orcamento.IdsCentrosDeCustos = lista.Select(c => c.IdCentro).ToList();
            }

            public void CarregaContas(IEnumerable<ContaContabilBO> contas)
            {
                // Discards any existing rows, so calling this twice does not duplicate them.
                Orcamento.Verbas = new List<OrcamentoDTO.Verba>();

                // Groups the accounts by their DRE group. A group with no accounts still gets its
                // header row below, just with nothing under it.
                var lookupContas = contas.ToLookup(c => c.GrupoDoDRE);

                // The scope decides which DRE groups appear: unit-scoped Orcamentos use the
                // unit-compatible groups, and all others use the cost-centre-compatible groups.
                var grupos = 
                    Orcamento.Abrangencia == "Por unidade de negócio"
                        ? GruposDoDRE.GruposCompativeisComUnidadesDeNegocio
                        : GruposDoDRE.GruposCompativeisComCentrosDeCustos;

                foreach (var grupo in grupos)
                {
                    // A header row carries only the group name. Its IdConta is left unset, which
                    // CarregaVerbas treats as 0 and skips.
                    var verba = new OrcamentoDTO.Verba();

                    verba.DescricaoDaConta = grupo;
                    Orcamento.Verbas.Add(verba);

                    foreach (var conta in lookupContas[grupo])
                    {
                        // One row per account, listed under its header in lookup order. The
                        // description is indented and shows the account name followed by its
                        // reduced code in parentheses.
                        verba = new OrcamentoDTO.Verba()
                        {
                            Grupo = grupo,

                            IdConta = conta.Id,

                            IsContaAtiva = conta.Ativa,

                            DescricaoDaConta = string.Format("{0}{1} ({2})", 
                                                             MyString.Repeat(8, " "), conta.Nome, conta.CodigoReduzido)
                        };

                        Orcamento.Verbas.Add(verba);
                    }
                }
            }

            /// <summary>
            /// Copies stored values onto matching account rows. Account rows with no stored row
            /// keep their defaults. Stored rows for accounts not in the DRE list are not shown,
            /// because only existing rows are visited. ToDictionary throws if two stored rows share
            /// an IdConta.
            /// </summary>
            public void CarregaVerbas(IEnumerable<Verba> entities)
            {
                var verbasDoBanco = entities.ToDictionary(v => v.IdConta);

                foreach (var verba in Orcamento.Verbas)
                {
                    if (verba.IdConta == 0) continue; // Não é verba e sim grupo

                    if (!verbasDoBanco.ContainsKey(verba.IdConta)) continue;

                    var entity = verbasDoBanco[verba.IdConta];

                    // Id and TimeStamp are copied along with the values, so the DTO also carries
                    // the stored row's identity and version stamp.
                    verba.Id = entity.Id;
                    verba.TimeStamp = entity.TimeStamp;
                    verba.IdOrcamento = entity.IdOrcamento;
                    verba.Valor01 = entity.Valor01;
                    verba.Valor02 = entity.Valor02;
                    verba.Valor03 = entity.Valor03;
                    verba.Valor04 = entity.Valor04;
                    verba.Valor05 = entity.Valor05;
                    verba.Valor06 = entity.Valor06;
                    verba.Valor07 = entity.Valor07;
                    verba.Valor08 = entity.Valor08;
                    verba.Valor09 = entity.Valor09;
                    verba.Valor10 = entity.Valor10;
                    verba.Valor11 = entity.Valor11;
                    verba.Valor12 = entity.Valor12;
                }
            }
        }

        /// <summary>
        /// Totals cash entries per account and calendar month for the given companies and cost
        /// centres within an inclusive date range. Mes is only the month number, so a range that
        /// crosses a year boundary merges the same month of both years. For example, a span
        /// covering two Januaries yields one Mes 1 total per account.
        /// </summary>
        public List<MovimentoContabilPorContaEMesDTO> ListaMovimentoDeCaixaPorContaMesECentroDeCusto(IEnumerable<int> idsEmpresas, IEnumerable<int> idsCentrosDeCustos, DateTime dataInicial, DateTime dataFinal)
        {
            var query = from lancamento in Db.GetTable<LancamentoCaixaDBView>()
                        join conta in Db.GetTable<ContaContabilEntity>()
                            on lancamento.IdContaContabil equals conta.Id

                        where  lancamento.IdCentroDeCusto != null
                            && idsEmpresas.Contains(lancamento.IdEmpresa)
                            && idsCentrosDeCustos.Contains((int)lancamento.IdCentroDeCusto)
                            && lancamento.DataReferencia >= dataInicial
                            && lancamento.DataReferencia <= dataFinal

                        group lancamento by new { lancamento.IdContaContabil, lancamento.DataReferencia.Month, conta.Natureza } into grupo
                        select new MovimentoContabilPorContaEMesDTO()
                        {
                            IdConta     = grupo.Key.IdContaContabil,
                            Mes         = grupo.Key.Month,
                            Valor       = grupo.Sum(l => l.ValorEntrada != null ? l.ValorEntrada.Value : l.ValorSaida.Value)
                        };

            return query.ToList();
        }
    }
}

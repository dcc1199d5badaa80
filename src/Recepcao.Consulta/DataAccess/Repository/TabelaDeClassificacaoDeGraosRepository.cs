/*
 * Reads and writes grain classification tables together with their variables, the
 * tolerance/discount parameters of each variable and the deductions between variables. The four
 * private query properties project the database entities into the business objects, and
 * ConsultaTabela chains them to assemble a whole table. SalvaTabela goes level by level (table,
 * variables, parameters, deductions), matching each business object to an existing entity by Id,
 * queuing inserts for the rest and deletions for rows no longer present. Nothing is submitted
 * here: every change is only queued on Db.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;
using Domain.Graos;
using Domain.Graos.Exceptions;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public partial class TabelaDeClassificacaoDeGraosRepository: RepositoryBase, ITabelaDeClassificacaoDeGraosRepository
    {
        /// <summary>
        /// Each read of this property builds a new, not yet executed query of table headers; the
        /// TimeStamp column is read here, but adapta never writes it back.
        /// </summary>
        private IQueryable<TabelaDeClassificacaoDeGraosBO> QueryTabelas {
            get {
                return Db.GetTable<TabelaDeClassificacaoDeGraosEntity>()
                    .Select(tabela => new TabelaDeClassificacaoDeGraosBO() {
                        Ativa = tabela.Ativa,
                        IdCultura = tabela.IdCultura,
                        Nome = tabela.Nome,
                        Id = tabela.Id,
                        TimeStamp = tabela.TimeStamp
                    });
            }
        }

        private IQueryable<TabelaDeClassificacaoDeGraosBO.Variavel> QueryVariaveis {
            get {
                return Db.GetTable<VariavelDeClassificacaoDeGraosEntity>()
                    .Select(variavel => new TabelaDeClassificacaoDeGraosBO.Variavel() {
                        DeduzirTolerancia = variavel.DeduzirTolerancia,
                        Id = variavel.Id,
                        IdTabela = variavel.IdTabela,
                        MetodoDeArredondamento = variavel.MetodoDeArredondamento,
                        Nome = variavel.Nome,
                        Sequencia = variavel.Sequencia,
                        Tolerancia = variavel.Tolerancia,
                        ToleranciaConjunta = variavel.ToleranciaConjunta
                    });
            }
        }

        /// <summary>
        /// Parameters come out ordered by Tolerancia, and the lookup built in ConsultaTabela keeps
        /// that order inside each variable's group.
        /// </summary>
        private IQueryable<TabelaDeClassificacaoDeGraosBO.Parametro> QueryParametros {
            get {
                return Db.GetTable<ParametroDeClassificacaoDeGraos>()
                    .OrderBy(parametro => parametro.Tolerancia)
                    .Select(parametro => new TabelaDeClassificacaoDeGraosBO.Parametro() {
                        Desconto = parametro.Desconto,
                        Id = parametro.Id,
                        IdVariavel = parametro.IdVariavel,
                        Tolerancia = parametro.Tolerancia
                    });
            }
        }

        /// <summary>
        /// Inner join with the variables table so each deduction carries the name of the variable
        /// it deducts; a deduction whose IdVariavelDeducao has no matching variable is left out.
        /// </summary>
        private IQueryable<TabelaDeClassificacaoDeGraosBO.Deducao> QueryDeducoes {
            get {
                return Db.GetTable<DeducaoDeBaseDeClassificaoDeGraosEntity>()
                    .Join(Db.GetTable<VariavelDeClassificacaoDeGraosEntity>(),
                        deducao => deducao.IdVariavelDeducao,
                        variavelDeducao => variavelDeducao.Id,
                        (deducao, variavelDeducao) => new TabelaDeClassificacaoDeGraosBO.Deducao() {
                            Id = deducao.Id,
                            IdVariavel = deducao.IdVariavel,
                            IdVariavelDeducao = deducao.IdVariavelDeducao,
                            NomeVariavelDeducao = variavelDeducao.Nome
                        });
            }
        }


        /// <summary>
        /// Returns null when no table has this id; otherwise the table is filled in three further
        /// queries, one each for variables, parameters and deductions.
        /// </summary>
        public TabelaDeClassificacaoDeGraosBO ConsultaTabela(int idTabela)
        {
            var tabela = QueryTabelas.FirstOrDefault(t => t.Id == idTabela);
            if (tabela != null)
            {
                // Ties on Sequencia fall back to Id, so for variables (Id 5, Seq 2), (Id 7, Seq
                // 1), (Id 3, Seq 1) the order is 3, 7, 5.
                var variaveis = QueryVariaveis.Where(v => v.IdTabela == idTabela).OrderBy(v => v.Sequencia).ThenBy(v => v.Id).ToList();
                tabela.AdicionaVariaveis(variaveis);

                var idsVariaveis = tabela.Variaveis.Select(v => v.Id).ToList();
                // One query for the parameters of every variable in the table, grouped by
                // IdVariavel, rather than one query per variable.
                var parametros = QueryParametros.Where(p => idsVariaveis.Contains(p.IdVariavel)).ToLookup(p => p.IdVariavel);
                foreach (var variavel in tabela.Variaveis)
                {
                    // Indexing a lookup with a key it lacks yields an empty sequence, so a
                    // variable without parameters still gets an empty list.
                    variavel.AdicionaParametros(parametros[variavel.Id]);
                }

                var deducoes = QueryDeducoes.Where(p => idsVariaveis.Contains(p.IdVariavel)).ToLookup(p => p.IdVariavel);
                foreach (var variavel in tabela.Variaveis)
                {
                    variavel.AdicionaDeducoes(deducoes[variavel.Id]);
                }
            }

            return tabela;
        }

        /// <summary>
        /// The order matters because each step reads the variable ids the BO holds at that moment,
        /// and new rows become real only when the caller submits the Db changes.
        /// </summary>
        public void SalvaTabela(TabelaDeClassificacaoDeGraosBO tabela) {
            salvaTabela(tabela);
            salvaVariaveis(tabela);
            salvaParametros(tabela);
            salvaDeducoes(tabela);
        }

        /// <summary>
        /// Calls excluiDeducoes with the table id before queuing the table's own deletion.
        /// </summary>
        public void ExcluiTabela(int idTabela) {
            excluiDeducoes(idTabela);
            excluiTabela(idTabela);
        }

        private void salvaTabela(TabelaDeClassificacaoDeGraosBO tabela) {

            var tabelas = Db.GetTable<TabelaDeClassificacaoDeGraosEntity>();
            // Id 0 marks a table that is not yet stored: a new entity is queued for insert instead
            // of being looked up.
            if (tabela.Id == 0) {
                var entity = new TabelaDeClassificacaoDeGraosEntity();
                adapta(tabela, entity);
                entity.PropertyChanged += tabela.EntityChanged;
                tabelas.InsertOnSubmit(entity);
            } else {
                var entity = tabelas.Cast<TabelaDeClassificacaoDeGraosEntity>().Where(t => t.Id == tabela.Id).FirstOrDefault();
                // A non-zero Id with no matching row is an error, never a silent insert.
                if (entity == null) throw new Exception("Tabela não encontrada");
                adapta(tabela, entity);
                entity.PropertyChanged += tabela.EntityChanged;
            }

        }

        private void salvaVariaveis(TabelaDeClassificacaoDeGraosBO tabela) {
            var variaveis = Db.GetTable<VariavelDeClassificacaoDeGraosEntity>();
            // Rows of this table still in the dictionary after the loop are ones the BO no longer
            // lists.
            var variaveisExistentes = variaveis.Where(v => v.IdTabela == tabela.Id).ToDictionary(v => v.Id);
            foreach (var variavel in tabela.Variaveis) {
                VariavelDeClassificacaoDeGraosEntity variavelEntity;
                if (variaveisExistentes.ContainsKey(variavel.Id)) {
                    variavelEntity = variaveisExistentes[variavel.Id];
                    // Removing the matched id is what keeps this variable out of the delete step
                    // below.
                    variaveisExistentes.Remove(variavel.Id);
                } else {
                    variavelEntity = new VariavelDeClassificacaoDeGraosEntity();
                    variaveis.InsertOnSubmit(variavelEntity);
                }

                adapta(variavel, variavelEntity);
                // Links BO and entity through their PropertyChanged events in both directions, so
                // handlers on each side see the other's changes.
                variavel.PropertyChanged += variavelEntity.BOChanged;
                variavelEntity.PropertyChanged += variavel.EntityChanged;
            }

            // Every stored variable of this table that the BO dropped is queued for deletion.
            if (variaveisExistentes.Values.Any()) variaveis.DeleteAllOnSubmit(variaveisExistentes.Values);
        }

        private void salvaParametros(TabelaDeClassificacaoDeGraosBO tabela) {
            var parametros = Db.GetTable<ParametroDeClassificacaoDeGraos>();
            var idsVariaveis = tabela.Variaveis.Select(p => p.Id).ToList();

            // Only parameters belonging to the BO's current variable ids are candidates for update
            // or deletion.
            var parametrosExistentes = parametros.Where(p => idsVariaveis.Contains(p.IdVariavel)).ToDictionary(v => v.Id);
            foreach (var variavel in tabela.Variaveis) {
                foreach (var parametro in variavel.Parametros) {
                    ParametroDeClassificacaoDeGraos parametroEntity;
                    // Same match/insert pattern as salvaVariaveis, keyed by parameter Id across
                    // all variables at once.
                    if (parametrosExistentes.ContainsKey(parametro.Id)) {
                        parametroEntity = parametrosExistentes[parametro.Id];
                        parametrosExistentes.Remove(parametro.Id);
                    } else {
                        parametroEntity = new ParametroDeClassificacaoDeGraos();
                        parametros.InsertOnSubmit(parametroEntity);
                    }

                    adapta(parametro, parametroEntity);
                    parametro.PropertyChanged += parametroEntity.BOChanged;
                    parametroEntity.PropertyChanged += parametro.EntityChanged;
                }
            }

            // Leftover parameters are those of current variables that the BO no longer contains.
            if (parametrosExistentes.Values.Any()) parametros.DeleteAllOnSubmit(parametrosExistentes.Values);
        }

        private void salvaDeducoes(TabelaDeClassificacaoDeGraosBO tabela) {
            var deducoes = Db.GetTable<DeducaoDeBaseDeClassificaoDeGraosEntity>();
            var idsVariaveis = tabela.Variaveis.Select(p => p.Id).ToList();

            // Existing deductions are matched by their own Id across all the table's current
            // variables.
            var deducoesExistentes = deducoes.Where(p => idsVariaveis.Contains(p.IdVariavel)).ToDictionary(v => v.Id);
            foreach (var variavel in tabela.Variaveis) {
                foreach (var deducao in variavel.Deducoes) {
                    DeducaoDeBaseDeClassificaoDeGraosEntity deducaoEntity;
                    if (deducoesExistentes.ContainsKey(deducao.Id)) {
                        deducaoEntity = deducoesExistentes[deducao.Id];
                        deducoesExistentes.Remove(deducao.Id);
                    } else {
                        deducaoEntity = new DeducaoDeBaseDeClassificaoDeGraosEntity();
                        deducoes.InsertOnSubmit(deducaoEntity);
                    }

                    adapta(deducao, deducaoEntity);
                    deducao.PropertyChanged += deducaoEntity.BOChanged;
                    deducaoEntity.PropertyChanged += deducao.EntityChanged;
                }
            }

            // Deductions no longer present in any variable of the BO are queued for deletion.
            if (deducoesExistentes.Values.Any()) deducoes.DeleteAllOnSubmit(deducoesExistentes.Values);
        }

        private void excluiTabela(int idTabela) {
            var tabelas = Db.GetTable<TabelaDeClassificacaoDeGraosEntity>();
            var tabela = tabelas.Cast<TabelaDeClassificacaoDeGraosEntity>().Where(t => t.Id == idTabela).FirstOrDefault();
            // A missing table raises an error instead of doing nothing.
            if (tabela == null) throw new Exception("Tabela não cadastrada!");
            tabelas.DeleteOnSubmit(tabela);
        }

        /// <summary>
        /// Copies the editable fields onto the entity and subscribes the BO to the entity's
        /// PropertyChanged; TimeStamp is not copied.
        /// </summary>
        private void adapta(TabelaDeClassificacaoDeGraosBO bo, TabelaDeClassificacaoDeGraosEntity entity) {
            entity.Ativa = bo.Ativa;
            entity.Id = bo.Id;
            entity.IdCultura = bo.IdCultura;
            entity.Nome = bo.Nome;
            entity.PropertyChanged += bo.EntityChanged;
        }

        /// <summary>
        /// Copies every mapped field, including Id and IdTabela, so the entity takes the BO's
        /// values even when they are 0.
        /// </summary>
        private void adapta(TabelaDeClassificacaoDeGraosBO.Variavel bo, VariavelDeClassificacaoDeGraosEntity entity) {
            entity.Id = bo.Id;
            entity.IdTabela = bo.IdTabela;
            entity.Nome = bo.Nome;
            entity.Sequencia = bo.Sequencia;
            entity.MetodoDeArredondamento = bo.MetodoDeArredondamento;
            entity.DeduzirTolerancia = bo.DeduzirTolerancia;
            entity.Tolerancia = bo.Tolerancia;
            entity.ToleranciaConjunta = bo.ToleranciaConjunta;
        }

        private void adapta(TabelaDeClassificacaoDeGraosBO.Parametro bo, ParametroDeClassificacaoDeGraos entity) {
            entity.Id = bo.Id;
            entity.IdVariavel = bo.IdVariavel;
            entity.Tolerancia = bo.Tolerancia;
            entity.Desconto = bo.Desconto;
        }

        /// <summary>
        /// Only the two variable references are copied; the entity's Id is left as it was, keeping
        /// the stored value on update and the default on insert.
        /// </summary>
        private void adapta(TabelaDeClassificacaoDeGraosBO.Deducao bo, DeducaoDeBaseDeClassificaoDeGraosEntity entity) {
            entity.IdVariavel = bo.IdVariavel;
            entity.IdVariavelDeducao = bo.IdVariavelDeducao;
        }
    }
}

/*
 * Reads and queues writes of fleet administration fee records through a LINQ to SQL style context.
 * Two projections map a database view and an entity table onto the same business object.
 * ListaTaxas reads the view for one client and updates that client's fee counter on the passed
 * origin. ConsultaTaxa reads the table by id. IncluiTaxas only queues inserts, which reach the
 * database when the context's changes are submitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;

using Domain.interfaces;
using Domain.Compras;
using Domain.Servicos;

namespace DataAccess.Repository
{
    public class TaxaDeAdministracaoFrotasRepository : RepositoryBase, ITaxaDeAdministracaoFrotasRepository
    {
        /// <summary>
        /// Projection over the integration view. It fills IdCliente but leaves Id at its default,
        /// because the view's mapping here supplies no Id.
        /// </summary>
        private IQueryable<TaxaDeAdministracaoFrotasBO> QueryIntegracaoTaxa
        {
            get
            {
                var query = Db.GetTable<IntegracaoTaxaDeAdministracaoFrotasDBView>().Select(taxa => new TaxaDeAdministracaoFrotasBO
                {
                    IdCliente = taxa.IdCliente,
                    CnpjDoCliente = taxa.CnpjDoCliente,
                    CnpjDoOrgaoDoEmpenho = taxa.CnpjDoOrgaoDoEmpenho,
                    DataDeFaturamento = taxa.DataDeFaturamento,
                    MesDeReferencia = taxa.MesDeReferencia,
                    NomeDoCentroDeCustos = taxa.NomeDoCentroDeCustos,
                    NumeroDaDotacao = taxa.NumeroDaDotacao,
                    NumeroDaNotaDeEmpenho = taxa.NumeroDaNotaDeEmpenho,
                    NumeroDeVeiculosAtivos = taxa.NumeroDeVeiculosAtivos,
                    NumeroDeVeiculosEmManutencao = taxa.NumeroDeVeiculosEmManutencao,
                    Sequencia = taxa.Sequencia,
                    SequenciaRegistro = taxa.SequenciaRegistro,
                    ValorTotal = taxa.ValorTotal
                });
                return query;
            }
        }

        /// <summary>
        /// Projection over the entity table. Unlike the view projection, it fills Id and leaves
        /// IdCliente unset.
        /// </summary>
        private IQueryable<TaxaDeAdministracaoFrotasBO> QueryTaxa
        {
            get
            {
                // The query is deferred, so each property access builds a new query. Filters such
                // as the one in ConsultaTaxa are composed onto it and run in the database.
                var query = Db.GetTable<TaxaDeAdministracaoFrotasEntity>().Select(taxa => new TaxaDeAdministracaoFrotasBO
                {
                    Id = taxa.Id,
                    CnpjDoCliente = taxa.CnpjDoCliente,
                    CnpjDoOrgaoDoEmpenho = taxa.CnpjDoOrgaoDoEmpenho,
                    DataDeFaturamento = taxa.DataDeFaturamento,
                    MesDeReferencia = taxa.MesDeReferencia,
                    NomeDoCentroDeCustos = taxa.NomeDoCentroDeCustos,
                    NumeroDaDotacao = taxa.NumeroDaDotacao,
                    NumeroDaNotaDeEmpenho = taxa.NumeroDaNotaDeEmpenho,
                    NumeroDeVeiculosAtivos = taxa.NumeroDeVeiculosAtivos,
                    NumeroDeVeiculosEmManutencao = taxa.NumeroDeVeiculosEmManutencao,
                    Sequencia = taxa.Sequencia,
                    SequenciaRegistro = taxa.SequenciaRegistro,
                    ValorTotal = taxa.ValorTotal
                });
                return query;
            }
        }

        public List<TaxaDeAdministracaoFrotasBO> ListaTaxas(OrigemDeIntegracaoBO origem)
        {
            try
            {
                // A null origem throws here, and the catch below rewraps that exception.
                var taxas = QueryIntegracaoTaxa.Where(t => t.IdCliente == origem.IdCliente).ToList();
                // Side effect on the caller's object. For rows with SequenciaRegistro 1, 2 and 3,
                // NumeroDeTaxasAdm becomes 3. With no rows it keeps its value. Last takes the
                // final row in whatever order the view returns, since no OrderBy is applied.
                origem.NumeroDeTaxasAdm = taxas.Any() ? taxas.Last().SequenciaRegistro : origem.NumeroDeTaxasAdm;

                return taxas;
            }
            catch (Exception ex)
            {
                // The new exception carries only the message text, taken from the inner exception
                // when there is one. It does not keep the original exception type.
                throw new Exception(ex.InnerException == null ? ex.Message : ex.InnerException.Message);
            }
        }

        public TaxaDeAdministracaoFrotasBO ConsultaTaxa(int idTaxa)
        {
            // Returns null when no row has this id.
            var taxa = QueryTaxa.FirstOrDefault(t => t.Id == idTaxa);
            return taxa;
        }

        public void IncluiTaxas(IEnumerable<TaxaDeAdministracaoFrotasBO> taxas)
        {
            var taxasTable = Db.GetTable<TaxaDeAdministracaoFrotasEntity>();

            foreach (var taxaBO in taxas)
            {
                var taxaEntity = new TaxaDeAdministracaoFrotasEntity();
                // Copying before subscribing keeps the copy's own assignments from reaching the
                // business object's handler.
                adapta(taxaBO, taxaEntity);

                // From here on, property changes raised by the entity are forwarded to the
                // business object.
                taxaEntity.PropertyChanged += taxaBO.EntityChanged;

                // This only marks the entity for insertion. An empty sequence queues nothing.
                taxasTable.InsertOnSubmit(taxaEntity);
            }
        }

        private void adapta(TaxaDeAdministracaoFrotasBO bo, TaxaDeAdministracaoFrotasEntity entity)
        {
            entity.Id = bo.Id;
            entity.CnpjDoCliente = bo.CnpjDoCliente;
            entity.CnpjDoOrgaoDoEmpenho = bo.CnpjDoOrgaoDoEmpenho;
            entity.DataDeFaturamento = bo.DataDeFaturamento;
            entity.MesDeReferencia = bo.MesDeReferencia;
            entity.NomeDoCentroDeCustos = bo.NomeDoCentroDeCustos;
            entity.NumeroDaDotacao = bo.NumeroDaDotacao;
            entity.NumeroDaNotaDeEmpenho = bo.NumeroDaNotaDeEmpenho;
            entity.NumeroDeVeiculosAtivos = bo.NumeroDeVeiculosAtivos;
            entity.NumeroDeVeiculosEmManutencao = bo.NumeroDeVeiculosEmManutencao;
            entity.Sequencia = bo.Sequencia;
            entity.SequenciaRegistro = bo.SequenciaRegistro;
            entity.ValorTotal = bo.ValorTotal;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}

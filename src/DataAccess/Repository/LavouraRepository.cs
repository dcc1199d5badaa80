/*
 * Reads and writes Lavoura rows through LINQ to SQL, handing out LavouraBO copies and copying BO
 * values back onto entities. Every read starts from the QueryLavouras projection. Consulta alone
 * switches to an in-memory dictionary once CriaPool has filled it. Saves only copy values onto
 * entities and queue new ones for insertion; submitting the changes is left to the caller.
 */
using DataTransfer;
using Domain.PlanejamentoAgricola;
using Domain.entity;
using Domain.interfaces;
using Infra;
using System.Linq;
using System.Collections.Generic;

namespace DataAccess.Repository
{
    public class LavouraRepository : RepositoryBase, ILavouraRepository
    {
        /// <summary>
        /// Null until CriaPool runs; from then on Consulta answers only from this snapshot.
        /// </summary>
        private Dictionary<int, LavouraBO> pool;
        private IQueryable<LavouraBO> QueryLavouras
        {
            get
            {
                // Builds a fresh LavouraBO for each row, so changing a returned BO never touches a
                // tracked entity until it is passed to Salva.
                return Db.GetTable<Lavoura>().Select(lavoura => new LavouraBO
                {
                    Area = lavoura.Area,
                    CoeficienteDeAjuste = lavoura.CoeficienteDeAjuste,
                    DataDePlantioFinal = lavoura.DataDePlantioFinal,
                    DataDePlantioInicial = lavoura.DataDePlantioInicial,
                    DataMedia = lavoura.DataMedia,
                    Germinacao = lavoura.Germinacao,
                    Id = lavoura.Id,
                    IdAnoAgricola = lavoura.IdAnoAgricola,
                    IdCentroDeCusto = lavoura.IdCentroDeCusto,
                    IdCultura = lavoura.IdCultura,
                    IdEmpresa = lavoura.IdEmpresa,
                    IdFazenda = lavoura.IdFazenda,
                    IdTalhao = lavoura.IdTalhao,
                    IdVariedade = lavoura.IdVariedade,
                    OrdemDePlantio = lavoura.OrdemDePlantio,
                    PercentagemColhida = lavoura.PercentagemColhida,
                    Pms = lavoura.Pms,
                    Populacao = lavoura.Populacao,
                    Produtividade = lavoura.Produtividade,
                    TipoDeCultura = lavoura.TipoDeCultura,
                    TimeStamp = lavoura.TimeStamp,
                    Situacao = lavoura.Situacao,
                    Safra = lavoura.Safra,
                    QuantidadeUnitariaDeSementes = lavoura.QuantidadeUnitariaDeSementes,
                    QuantidadeTotalDeSementes = lavoura.QuantidadeTotalDeSementes
                });
            }
        }

        public void CriaPool()
        {
            // Loads the whole table at once. Ids are the dictionary keys, so a duplicate Id would
            // make ToDictionary throw. Rows added after this call stay invisible to Consulta.
            pool = QueryLavouras.ToDictionary(l => l.Id);
        }

        public List<LavouraBO> ListaLavouras(IEnumerable<int> idsLavouras)
        {
            // Contains on the id list becomes an IN filter in the query; an empty list returns an
            // empty list.
            return QueryLavouras.Where(l => idsLavouras.Contains(l.Id)).ToList();
        }

        public List<LavouraBO> ListaLavourasDosCentrosDeCustos(IEnumerable<int> idsCentrosDeCustos)
        {
            return QueryLavouras.Where(l => idsCentrosDeCustos.Contains(l.IdCentroDeCusto)).ToList();
        }

        public LavouraBO Consulta(int idLavoura)
        {
            // With a pool, a missing id gives null without any database query. For example, a row
            // with Id 9 inserted after CriaPool still returns null.
            return pool != null ? (pool.ContainsKey(idLavoura) ? pool[idLavoura] : null) : QueryLavouras.FirstOrDefault(l => l.Id == idLavoura);
        }

        public LavouraBO ConsultaLavouraPeloCentroDeCustos(int idCentroDeCustos)
        {
            // Returns only the first match when a cost centre has several lavouras, and null when
            // it has none.
            return QueryLavouras.FirstOrDefault(l => l.IdCentroDeCusto == idCentroDeCustos);
        }

        public void Salva(LavouraBO lavoura)
        {
            // Id 0 marks a BO that has never been saved.
            if (lavoura.Id == 0)
            {
                var entity = new Lavoura();
                adapta(lavoura, entity);
                // The handler is attached after adapta, so change notifications raised while
                // copying reach no handler from this call.
                entity.PropertyChanged += lavoura.EntityChanged;
                Db.GetTable<Lavoura>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<Lavoura>().Cast<Lavoura>().Where(l => l.Id == lavoura.Id).FirstOrDefault();
                if (entity == null)
                    throw new System.Exception("Lavoura não encontrada!");
                adapta(lavoura, entity);
                entity.PropertyChanged += lavoura.EntityChanged;
            }
        }

        /// <summary>
        /// Overload for many BOs that fetches all existing entities in one query instead of one
        /// query per BO.
        /// </summary>
        public void Salva(IEnumerable<LavouraBO> lavouras)
        {
            var idsLavouras = lavouras.Select(l => l.Id).ToList();
            var entities = Db.GetTable<Lavoura>().Cast<Lavoura>().Where(l => idsLavouras.Contains(l.Id)).ToDictionary(l => l.Id);
            // Changes are applied in order, so a missing id throws partway through. With ids [0,
            // 5, 7] and 7 absent, the new BO is already queued and 5 already updated when the
            // exception is thrown.
            foreach (var lavoura in lavouras)
            {
                if (lavoura.Id == 0)
                {
                    var entity = new Lavoura();
                    adapta(lavoura, entity);
                    entity.PropertyChanged += lavoura.EntityChanged;
                    Db.GetTable<Lavoura>().InsertOnSubmit(entity);

                }
                else
                {
                    if (!entities.ContainsKey(lavoura.Id))
                        throw new System.Exception("Lavoura não encontrada!");
                    // Two BOs with the same Id both write to this one entity. The later values
                    // win, and both handlers stay attached.
                    var entity = entities[lavoura.Id];
                    adapta(lavoura, entity);
                    entity.PropertyChanged += lavoura.EntityChanged;
                }
            }
        }

        private void adapta(LavouraBO bo, Lavoura entity)
        {
            // Id is copied too, so a new entity keeps Id 0 until it is inserted.
            entity.Id = bo.Id;
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdCentroDeCusto = bo.IdCentroDeCusto;
            entity.IdCultura = bo.IdCultura;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdFazenda = bo.IdFazenda;
            entity.IdTalhao = bo.IdTalhao;
            entity.IdVariedade = bo.IdVariedade;
            entity.OrdemDePlantio = bo.OrdemDePlantio;
            entity.PercentagemColhida = bo.PercentagemColhida;
            entity.Pms = bo.Pms;
            entity.Populacao = bo.Populacao;
            entity.Produtividade = bo.Produtividade;
            entity.QuantidadeTotalDeSementes = bo.QuantidadeTotalDeSementes;
            entity.QuantidadeUnitariaDeSementes = bo.QuantidadeUnitariaDeSementes;
            entity.Safra = bo.Safra;
            entity.Situacao = bo.Situacao;
            entity.TipoDeCultura = bo.TipoDeCultura;
            entity.Area = bo.Area;
            entity.CoeficienteDeAjuste = bo.CoeficienteDeAjuste;
            entity.DataDePlantioInicial = bo.DataDePlantioInicial;
            entity.DataDePlantioFinal = bo.DataDePlantioFinal;
            entity.DataMedia = bo.DataMedia;
            entity.Germinacao = bo.Germinacao;
            // TimeStamp is not assigned like the other fields but passed to Copia together with
            // the entity's value.
            this.Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}

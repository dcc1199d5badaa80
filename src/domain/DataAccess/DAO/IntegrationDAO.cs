/*
 * Provides database queries and saves for plots (Talhao), document types, user-to-farm links,
 * varieties and purchase-order item versions through LINQ to SQL tables. Some classes fetch the
 * data context on each call from Context.WorkingUnit.GetDb(), while others use an inherited db
 * field. Methods that end in AsEnumerable return deferred queries, so the database is hit only
 * when the caller enumerates them, and again on each enumeration, which needs the context still
 * open at that time.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO {
    public class TalhaoDAO : GenericDAO<Talhao> {

        /// <summary>
        /// The inner join with Fazendas drops any plot whose IdFazenda matches no farm, so this can
        /// return fewer rows than the table holds.
        /// </summary>
        public List<Talhao> Lista() {
            var db = Context.WorkingUnit.GetDb();

            var query = from talhao in db.GetTable<Talhao>()
                        join fazenda in db.Fazendas on talhao.IdFazenda equals fazenda.Id
                        select talhao;

            return query.ToList();
        }
        
        /// <summary>
        /// Filters on both farm and crop year. Unlike the other list methods, this one sets no
        /// ordering.
        /// </summary>
        public IEnumerable<Talhao> Lista(int idFazenda, int idAnoAgricola)
        {
            var db = Context.WorkingUnit.GetDb();

            var query = from talhao in db.GetTable<Talhao>()
                        where talhao.IdFazenda == idFazenda && talhao.IdAnoAgricola == idAnoAgricola
                        select talhao;

            return query.AsEnumerable();
        }

        /// <summary>
        /// Results come sorted by Nome, so callers get the farm's plots alphabetically.
        /// </summary>
        public IEnumerable<Talhao> ListaTalhoesDaFazenda(int idFazenda) {
            var db = Context.WorkingUnit.GetDb();

            var query = from talhao in db.GetTable<Talhao>()
                        where talhao.IdFazenda == idFazenda
                        orderby talhao.Nome
                        select talhao;

            return query.AsEnumerable();
        }

        /// <summary>
        /// Like the parameterless Lista, the join keeps only plots tied to an existing farm.
        /// </summary>
        public IEnumerable<Talhao> ListaTalhoesDoAnoAgricola(int idAnoAgricola) {
            var db = Context.WorkingUnit.GetDb();

            var query = from talhao in db.GetTable<Talhao>()
                        join fazenda in db.Fazendas on talhao.IdFazenda equals fazenda.Id
                        where talhao.IdAnoAgricola == idAnoAgricola
                        select talhao;

            return query.AsEnumerable();
        }

        /// <summary>
        /// Returns true when no other plot in the same farm and crop year has this Codigo.
        /// Excluding pTalhao.Id lets an edited plot keep its own code; a new plot with Id 0 is
        /// checked against every plot in that scope.
        /// </summary>
        public bool IsUniqueCodigo(Talhao pTalhao) {
            var db = Context.WorkingUnit.GetDb();

            var query = db.GetTable<Talhao>().Where(
                talhao => talhao.Codigo.Equals(pTalhao.Codigo) && talhao.IdFazenda == pTalhao.IdFazenda && talhao.IdAnoAgricola == pTalhao.IdAnoAgricola && talhao.Id != pTalhao.Id);
            
            return !query.Any();
        }

        /// <summary>
        /// Same rule as IsUniqueCodigo, applied to Nome.
        /// </summary>
        public bool IsUniqueNome(Talhao pTalhao) {
            var db = Context.WorkingUnit.GetDb();

            var query = db.GetTable<Talhao>().Where(
                talhao => talhao.Nome.Equals(pTalhao.Nome) && talhao.IdFazenda == pTalhao.IdFazenda && talhao.IdAnoAgricola == pTalhao.IdAnoAgricola && talhao.Id != pTalhao.Id);
            
            return !query.Any();
        }

        /// <summary>
        /// Sums AreaUtil for a farm's plots in one crop year, skipping one plot. Example: plots
        /// with areas 10, 15 and 20, where the 15 one is excluded, give 30.
        /// </summary>
        public decimal ConsultaAreaTotal(int idFazenda, int idAnoAgricola, int idTalhaoADesconsiderar)
        {
            var db = Context.WorkingUnit.GetDb();

            var query = db.GetTable<Talhao>().Where(
                talhao => talhao.IdFazenda == idFazenda && talhao.IdAnoAgricola == idAnoAgricola && talhao.Id != idTalhaoADesconsiderar);

            // The Any check returns zero for an empty set rather than summing no rows, where SQL
            // SUM yields NULL and cannot fill a non-nullable decimal.
            return (query.Any()) ? query.Sum(c => c.AreaUtil) : decimal.Zero;
        }
    }

    public class TipoDeDocumentoDAO : DAO<TipoDeDocumento> {

        public List<TipoDeDocumento> Lista() {

            var query = from tipo in db.GetTable<TipoDeDocumento>().Cast<TipoDeDocumento>() orderby tipo.Tipo select tipo;
            return query.ToList();
        }

        public TipoDeDocumento Consulta(int id) {

            var query = from tipo in db.GetTable<TipoDeDocumento>().Cast<TipoDeDocumento>() where tipo.Id == id select tipo;
            return query.FirstOrDefault();
        }

        public void Salva(TipoDeDocumento tipo) {
            try {
                // An Id of 0 means insert; any other Id loads the stored row to update, and an
                // unknown Id throws.
                var tipoDeDocumento = (tipo.Id == 0) ? new TipoDeDocumento() : Get(tipo.Id);
                if (tipoDeDocumento == null)
                    throw new System.Exception("Tipo de documento não encontrado!");

                // Hands the caller's TimeStamp and the loaded entity's TimeStamp to copy before
                // any field changes are submitted.
                copy(tipo.TimeStamp, tipoDeDocumento.TimeStamp);

                tipoDeDocumento.Tipo = tipo.Tipo;

                if (tipoDeDocumento.Id == 0)
                    db.GetTable<TipoDeDocumento>().InsertOnSubmit(tipoDeDocumento);

                db.SubmitChanges();

                // Writes the key the database generated on insert back to the caller's object.
                tipo.Id = tipoDeDocumento.Id;
            } catch (System.Exception exp) {
                // Turns a violation of the TIPODEDOCUMENTO_UK01 constraint into a readable
                // duplicate message. The bare throw rethrows every other error, including the
                // not-found one above, with its stack intact.
                if (exp.Message.ToUpper().Contains("TIPODEDOCUMENTO_UK01"))
                    throw new System.Exception("Já existe este tipo de documento!");
                throw;
            }
        }

        /// <summary>
        /// Deletes at once by calling SubmitChanges, and throws when the Id does not exist.
        /// </summary>
        public void Exclui(int id) {
            var query = from t in db.GetTable<TipoDeDocumento>().Cast<TipoDeDocumento>() where t.Id == id select t;
            TipoDeDocumento tipo = query.FirstOrDefault();

            if (tipo == null)
                throw new System.Exception("Tipo de documento não encontrado!");

            db.GetTable<TipoDeDocumento>().DeleteOnSubmit(tipo);
            db.SubmitChanges();
        }
    }

    public class UsuarioEmGranjaDAO : DAO<UsuarioEmGranja> {

        /// <summary>
        /// Creates a fresh DAO instance for each call.
        /// </summary>
        public static System.ComponentModel.BindingList<UsuarioEmGranja> GetUsuariosByGranja(int idGranja)
        {
            return new UsuarioEmGranjaDAO().getUsuariosByGranja(idGranja);
        }
        
        private System.ComponentModel.BindingList<UsuarioEmGranja> getUsuariosByGranja(int idGranja)
        {
            // Joins each link to its user, keeps the given farm's links and orders by user name.
            var queryUsuarioEmGranja = from usuarioEmGranja in db.GetTable<UsuarioEmGranja>()
                                       join usuario in db.GetTable<DataAccess.Entity.UsuarioEntity>() 
                                       on usuarioEmGranja.IdUsuario equals usuario.Id
                                       where usuarioEmGranja.IdGranja == idGranja
                                       orderby usuario.Nome
                                       select new
                                       {
                                           usuarioEmGranja,
                                           usuario
                                       };

            var querySelect = from h in queryUsuarioEmGranja
                              select new
                             {
                                 usuario = h.usuario,
                                 usuarioEmGranja = h.usuarioEmGranja
                             } ;

            var listaResultadoSemCodigo = new List<UsuarioEmGranja>();
            // The query runs here. Each link gets the user's name in NomeDoUsuario so the result
            // carries it without a second lookup.
            foreach (var itemQuery in querySelect)
            {
                itemQuery.usuarioEmGranja.NomeDoUsuario = itemQuery.usuario.Nome;
                listaResultadoSemCodigo.Add(itemQuery.usuarioEmGranja);
            }

            return new System.ComponentModel.BindingList<UsuarioEmGranja>(listaResultadoSemCodigo.ToList());
        }
    }

    public class VariedadeDAO : GenericDAO<DataAccess.Entity.VariedadeEntity>
    {
        /// <summary>
        /// A name must be unique only within its Cultura. The record's own Id is left out so that
        /// an update does not clash with itself.
        /// </summary>
        public static bool IsUniqueNome(DataAccess.Entity.VariedadeEntity pVariedade)
        {
            var db = Context.WorkingUnit.GetDb();
            var query = db.GetTable<DataAccess.Entity.VariedadeEntity>().Where(
                variedade => variedade.Nome == pVariedade.Nome 
                    && variedade.IdCultura == pVariedade.IdCultura 
                    && variedade.Id != pVariedade.Id);

            return !query.Any();
        }

        public static IEnumerable<DataAccess.Entity.VariedadeEntity> GetAllByCultura(int idCultura)
        {
            var db = Context.WorkingUnit.GetDb();
            var query = db.GetTable<DataAccess.Entity.VariedadeEntity>().Where(variedade => variedade.IdCultura == idCultura);

            return query.AsEnumerable();
        }
    }

    public partial class VersaoDeItemDeOrdemDeCompraDAO : DAO<VersaoDeItemDeOrdemDeCompra> {

        /// <summary>
        /// Each static wrapper builds a new DAO and delegates to the matching instance method.
        /// </summary>
        public static List<VersaoDeItemDeOrdemDeCompra> Lista(int idOrdem)
        {
            return new VersaoDeItemDeOrdemDeCompraDAO().lista(idOrdem);
        }
        
        public static VersaoDeItemDeOrdemDeCompra Consulta(int idOrdem, int idItemDeOrdem)
        {
            return new VersaoDeItemDeOrdemDeCompraDAO().consulta(idOrdem, idItemDeOrdem);
        }
    }
}

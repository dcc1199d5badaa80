/*
 * Reader with a cutoff date 180 days back and a cached list of the scale ids the session user may
 * access. The permissions are read from the database on first access.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain;
using Domain.interfaces;

#endregion

namespace DataAccess.Reader
{
    public class SumariosDePesagensReader : BasicReader
    {
        readonly Repositorio repositorio = new Repositorio();

        /// <summary>
        /// Recomputed on each read from today's date at midnight.
        /// </summary>
        public DateTime DataLimite => DateTime.Today.AddDays(-180);

        List<int> idsBalancasAutorizadas;
        public List<int> IdsBalancasAutorizadas
        {
            get
            {
                // Null means not loaded yet. Once loaded, the list, even an empty one, is reused
                // for the life of this reader.
                if (idsBalancasAutorizadas != null)
                    return idsBalancasAutorizadas;

                // The session user is cast to BasicBO to read its Id.
                var idUsuario = ((BasicBO)repositorio.Usuarios.ConsultaUsuarioDaSessao()).Id;

                var query =
                    from permissao in Db.GetTable<PermissaoDeAcessoABalancaEntity>()
                    where permissao.IdUsuario == idUsuario
                    select permissao.IdBalanca;

                return idsBalancasAutorizadas = query.ToList();
            }
        }
    }
}

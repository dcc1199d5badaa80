/*
 * Caches user preferences as a two-level dictionary, first by user Id and then by variable name,
 * built by grouping the input per user. Each Atualiza overload inserts or replaces entries and
 * then calls calculaVersao. calculaVersao only ever raises the shared version, to the newest time
 * stamp of any user, and never lowers it.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class PreferenciaDeUsuarioCache : CacheBase
    {
        /// <summary>
        /// Each outer key is a user Id. Its inner dictionary maps a variable name to that user's
        /// preference.
        /// </summary>
        public Dictionary<int, Dictionary<string, PreferenciaDeUsuarioDTO>> Preferencias { get; }

        public PreferenciaDeUsuarioCache(IEnumerable<PreferenciaDeUsuarioDTO> preferencias)
        {
            Preferencias = new Dictionary<int, Dictionary<string, PreferenciaDeUsuarioDTO>>();
            var preferenciasPorUsuario = preferencias.ToLookup(p => p.IdUsuario);

            foreach (var preferenciasDoUsuario in preferenciasPorUsuario)
            {
                // A user with two preferences of the same NomeDaVariavel makes ToDictionary throw
                // here.
                var preferenciasPorNomeDaVariavel = preferenciasDoUsuario.ToDictionary(p => p.NomeDaVariavel);
                Preferencias.Add(preferenciasDoUsuario.Key, preferenciasPorNomeDaVariavel);
            }

            calculaVersao();
        }

        /// <summary>
        /// Creates the user's inner dictionary on first use, then adds or overwrites the entry
        /// under its variable name.
        /// </summary>
        public void Atualiza(PreferenciaDeUsuarioDTO preferencia)
        {
            if (!Preferencias.ContainsKey(preferencia.IdUsuario))
                Preferencias.Add(preferencia.IdUsuario, new Dictionary<string, PreferenciaDeUsuarioDTO>());

            var preferenciasDoUsuario = Preferencias[preferencia.IdUsuario];

            if (!preferenciasDoUsuario.ContainsKey(preferencia.NomeDaVariavel))
                preferenciasDoUsuario.Add(preferencia.NomeDaVariavel, preferencia);
            else
                preferenciasDoUsuario[preferencia.NomeDaVariavel] = preferencia;

            calculaVersao();
        }

        /// <summary>
        /// Applies the same insert-or-replace as the single-item overload to each preference, but
        /// recomputes the version only once at the end.
        /// </summary>
        public void Atualiza(IEnumerable<PreferenciaDeUsuarioDTO> preferencias)
        {
            foreach (var preferencia in preferencias)
            {
                if (!Preferencias.ContainsKey(preferencia.IdUsuario))
                    Preferencias.Add(preferencia.IdUsuario, new Dictionary<string, PreferenciaDeUsuarioDTO>());

                var preferenciasDoUsuario = Preferencias[preferencia.IdUsuario];

                if (!preferenciasDoUsuario.ContainsKey(preferencia.NomeDaVariavel))
                    preferenciasDoUsuario.Add(preferencia.NomeDaVariavel, preferencia);
                else
                    preferenciasDoUsuario[preferencia.NomeDaVariavel] = preferencia;
            }
            calculaVersao();
        }

        protected override sealed void calculaVersao()
        {
            // Takes each user's newest stamp and keeps the largest seen. For example, if user 1
            // peaks at 5 and user 2 at 9, the version becomes 9 unless it was already higher.
            foreach (var value in Preferencias.Values)
            {
                var versao = Preferencias.Values.Any() ? value.Values.Cast<PreferenciaDeUsuarioDTO>().OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First() : 0;
                if (versao > CacheInfo.Versao) CacheInfo.Versao = versao;
            }
        }
    }
}

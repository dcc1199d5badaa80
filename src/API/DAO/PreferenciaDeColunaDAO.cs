/*
 * Reads and saves each user's column-visibility settings for one screen. Salva upserts a batch. It
 * loads the stored rows for the first item's user and screen, keyed by column name. Matching rows
 * get the new IsVisivel and unknown columns are queued for insert. A single SubmitChanges then
 * writes everything, and the merged set is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public class PreferenciaDeColunaDAO : DAO<PreferenciaDeColuna>
    {
        public List<PreferenciaDeColuna> Lista(int idUsuario, string nomeDaTela)
        {
            var preferencias = db.GetTable<PreferenciaDeColuna>().Where(preferencia => preferencia.IdUsuario == idUsuario && preferencia.NomeDaTela == nomeDaTela);

            return preferencias.ToList();
        }

        public List<PreferenciaDeColuna> Salva(List<PreferenciaDeColuna> preferencias)
        {
            // An empty batch is returned as is, without touching the database.
            if(!preferencias.Any())
                return preferencias;

            // Only the first item's user and screen are read, and every item is matched against
            // that pair's stored rows.
            var preferenciaCapiturada = preferencias.First();
            var idUsuario = preferenciaCapiturada.IdUsuario;
            var nomeDaTela = preferenciaCapiturada.NomeDaTela;
            var preferenciasCapturadas = db.GetTable<PreferenciaDeColuna>().Where(preferencia => preferencia.IdUsuario == idUsuario && preferencia.NomeDaTela == nomeDaTela);
            // ToDictionary throws if two stored rows share a NomeDaColuna.
            var preferenciasMapeadas = preferenciasCapturadas.ToDictionary(p => p.NomeDaColuna);

            foreach (var coluna in preferencias)
            {
                if (preferenciasMapeadas.ContainsKey(coluna.NomeDaColuna))
                    preferenciasMapeadas[coluna.NomeDaColuna].IsVisivel = coluna.IsVisivel;
                else
                {
                    db.GetTable<PreferenciaDeColuna>().InsertOnSubmit(coluna);
                    // Mapping the new column means a repeat of it later in the same batch updates
                    // this instance instead of being inserted twice.
                    preferenciasMapeadas.Add(coluna.NomeDaColuna, coluna);
                }
            }

            db.SubmitChanges();

            // Stored columns absent from the input are kept: stored A,B plus input B,C returns
            // A,B,C.
            return preferenciasMapeadas.Values.ToList();
        }
    }
}

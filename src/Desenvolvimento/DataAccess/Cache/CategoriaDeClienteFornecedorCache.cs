/*
 * Holds client/supplier categories both as a list and indexed by Id, and keeps the two views in
 * step on update and delete. It derives a version number from the entries' timestamps.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class CategoriaDeClienteFornecedorCache : CacheBase
    {
        public List<CategoriaDeClienteFornecedorDTO> Categorias { get; }
        public Dictionary<int, CategoriaDeClienteFornecedorDTO> CategoriasPorId { get; }

        public CategoriaDeClienteFornecedorCache(IEnumerable<CategoriaDeClienteFornecedorDTO> categorias)
        {
            Categorias = categorias.ToList();
            // ToDictionary throws on a repeated Id, so the input must have distinct Ids.
            CategoriasPorId = categorias.ToDictionary(a => a.Id, a => a);
            calculaVersao();
        }

        public void Atualiza(CategoriaDeClienteFornecedorDTO categoria)
        {
            // An existing entry with the same Id is replaced, not duplicated, and the new one is
            // appended to the end of the list.
            var previa = Categorias.FirstOrDefault(a => a.Id == categoria.Id);
            if (previa != null) Categorias.Remove(previa);
            Categorias.Add(categoria);

            if (CategoriasPorId.ContainsKey(categoria.Id))
                CategoriasPorId[categoria.Id] = categoria;
            else
                CategoriasPorId.Add(categoria.Id, categoria);
            calculaVersao();
        }

        public void Exclui(int idCategoria)
        {
            var previa = Categorias.FirstOrDefault(a => a.Id == idCategoria);
            if (previa != null) Categorias.Remove(previa);

            if (CategoriasPorId.ContainsKey(idCategoria))
                CategoriasPorId.Remove(idCategoria);
            // After a delete the version is set to long.MaxValue rather than recomputed from the
            // remaining timestamps.
            CacheInfo.Versao = long.MaxValue;
        }

        protected sealed override void calculaVersao()
        {
            // Sorting descending and taking First yields the largest converted TimeStamp; for
            // values 3, 8 and 5 the version is 8, and an empty list gives 0.
            CacheInfo.Versao = Categorias.Any()
                ? Categorias.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First()
                : 0;
        }
    }
}

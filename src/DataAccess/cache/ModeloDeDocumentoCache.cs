/*
 * Caches document models in a list and an Id-keyed dictionary that Atualiza and Exclui always
 * change together, so lookups by either stay in step. An update recomputes the version from the
 * newest time stamp, while a delete sets it to long.MaxValue.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class ModeloDeDocumentoCache : CacheBase
    {
        public List<ModeloDeDocumentoDTO> Modelos { get; }

        public Dictionary<int, ModeloDeDocumentoDTO> ModelosPorId { get; }

        public ModeloDeDocumentoCache(IEnumerable<ModeloDeDocumentoDTO> modelos)
        {
            Modelos = modelos.ToList();
            ModelosPorId = modelos.ToDictionary(a => a.Id);
            calculaVersao();
        }

        /// <summary>
        /// Replaces the model with the same Id or adds a new one. The old entry leaves the list and
        /// the new one is appended, so an updated model moves to the end of Modelos.
        /// </summary>
        public void Atualiza(ModeloDeDocumentoDTO modelo)
        {
            var modeloAntigo = Modelos.FirstOrDefault(a => a.Id == modelo.Id);
            if (modeloAntigo != null) Modelos.Remove(modeloAntigo);
            Modelos.Add(modelo);
            if (ModelosPorId.ContainsKey(modelo.Id))
                ModelosPorId[modelo.Id] = modelo;
            else
                ModelosPorId.Add(modelo.Id, modelo);
            calculaVersao();
        }

        public void Exclui(int idModeloDeDocumento)
        {
            var modeloExcluido = Modelos.FirstOrDefault(a => a.Id == idModeloDeDocumento);
            if (modeloExcluido != null) Modelos.Remove(modeloExcluido);
            if (ModelosPorId.ContainsKey(idModeloDeDocumento))
                ModelosPorId.Remove(idModeloDeDocumento);
            // The version is not recomputed from the remaining models. It is set to long.MaxValue
            // on every call, even when the Id was absent.
            CacheInfo.Versao = long.MaxValue;
        }

        protected override sealed void calculaVersao() => CacheInfo.Versao = Modelos.Any() ? Modelos.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First() : 0;
    }
}

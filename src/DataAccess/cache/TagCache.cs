/*
 * Caches tags as a list and an Id-keyed dictionary that Atualiza and Exclui change together.
 * Updates recompute the version from the newest time stamp, while deletions set it to
 * long.MaxValue.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class TagCache : CacheBase
    {
        public List<TagDTO> Tags { get; }

        public Dictionary<int, TagDTO> TagsPorId { get; }

        public TagCache(IEnumerable<TagDTO> tags)
        {
            this.Tags = tags.ToList();
            this.TagsPorId = tags.ToDictionary(a => a.Id);
            calculaVersao();
        }

        /// <summary>
        /// An existing tag with the same Id is removed from the list and the new one appended, so
        /// updated tags move to the end.
        /// </summary>
        public void Atualiza(TagDTO tag)
        {
            var tagAntiga = Tags.FirstOrDefault(a => a.Id == tag.Id);
            if (tagAntiga != null) Tags.Remove(tagAntiga);
            Tags.Add(tag);
            if (TagsPorId.ContainsKey(tag.Id))
                TagsPorId[tag.Id] = tag;
            else
                TagsPorId.Add(tag.Id, tag);
            calculaVersao();
        }

        public void Exclui(int idTag)
        {
            var tagExcluida = Tags.FirstOrDefault(a => a.Id == idTag);
            if (tagExcluida != null) Tags.Remove(tagExcluida);
            if (TagsPorId.ContainsKey(idTag))
                TagsPorId.Remove(idTag);
            // Set on every delete without recomputing, even when the Id was not cached.
            CacheInfo.Versao = long.MaxValue;
        }

        protected override sealed void calculaVersao() => CacheInfo.Versao = Tags.Any() ? Tags.OrderByDescending(t => t.TimeStamp.ConvertToInt()).Select(t => t.TimeStamp.ConvertToInt()).First() : 0;
    }
}

using System.ComponentModel;

namespace Domain.entity
{
    /// <summary>What the entities' change handlers (BOChanged, OrigemChanged, …) do: carry a property that changed on a business object
    /// (its Id once saved, or any property of the same name) over to the entity.</summary>
    public static class PropertyCopier
    {
        public static void Copia(object origem, PropertyChangedEventArgs e, object destino, string nomeNoDestino = null)
        {
            var de = e?.PropertyName == null ? null : origem?.GetType().GetProperty(e.PropertyName);
            var para = de == null ? null : destino.GetType().GetProperty(nomeNoDestino ?? e.PropertyName);
            if (para == null || !para.CanWrite || !de.CanRead) return;
            var valor = de.GetValue(origem);
            var tipo = System.Nullable.GetUnderlyingType(para.PropertyType) ?? para.PropertyType;
            if (valor == null || tipo.IsInstanceOfType(valor)) para.SetValue(destino, valor);
        }
    }
}

using System.ComponentModel;
using System.Linq;

namespace Domain
{
    /// <summary>
    /// Base of the BOs whose key and row version come back from the entity that saves them.
    /// </summary>
    public class BasicBO : INotifyPropertyChanged
    {
        public int Id { get; set; }

        public byte[] TimeStamp { get; set; }

        /// <summary>The repositories this object reads its related records through (set by the readers and by Repositorio.Associa).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Domain.interfaces.IRepositorio Repositorio { get; set; }

        /// <summary>Raised when the key or row version comes back from the entity (and by the items' foreign keys), so that
        /// the entities listening through BOChanged take the new values before they are written.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Notifica(string propriedade) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propriedade));

        /// <summary>
        /// Attached by the repositories to the PropertyChanged of the entity that saves this object: the key and the row
        /// version that the database gives the entity on SubmitChanges come back into the object.
        /// </summary>
        public void EntityChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the key and row version come back; every other entity change is ignored.
            if (e.PropertyName != "Id" && e.PropertyName != "TimeStamp") return;
            var origem = sender.GetType().GetProperty(e.PropertyName);
            // An entity without that property leaves the object untouched and raises nothing.
            if (origem == null) return;
            var valor = origem.GetValue(sender);
            // a BO that declares its own Id or TimeStamp hides the base's: both take the value
            for (var tipo = GetType(); tipo != null; tipo = tipo.BaseType)
            foreach (var destino in tipo.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly).Where(p => p.Name == e.PropertyName && p.CanWrite && p.PropertyType == origem.PropertyType))
                destino.SetValue(this, valor);
            // Raised after the copy, so handlers such as CTeBO's read the new key. For Id it also
            // runs before PropagaChave, which then skips items already updated.
            Notifica(e.PropertyName);
            // Only an int key is passed on to the items.
            if (e.PropertyName == "Id" && valor is int id) PropagaChave(id);
        }

        /// <summary>
        /// Passes this object's new key to the items it holds (lists of BasicBO), into the item's foreign key named Id + the
        /// start of this type's name (IdRecibo for ReciboDeServicosBO.Item, IdNota for NotaDeDebitoBO.Item), and notifies it,
        /// so that the item entities listening through BOChanged are written with it.
        /// </summary>
        private void PropagaChave(int id)
        {
            // ReciboDeServicosBO gives ReciboDeServicos; a type name without the BO suffix is used
            // whole.
            var nome = GetType().Name.EndsWith("BO") ? GetType().Name.Substring(0, GetType().Name.Length - 2) : GetType().Name;
            // Takes any public collection property except string, including lists that hold no
            // BasicBO. Lists inside non-list members are never reached.
            foreach (var lista in GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && typeof(System.Collections.IEnumerable).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(string)))
            {
                // A null list is skipped.
                if (!(lista.GetValue(this) is System.Collections.IEnumerable itens)) continue;
                foreach (var item in itens.OfType<BasicBO>())
                {
                    // Only writable int keys qualify, so nullable foreign keys are never set, and
                    // plain Id fails the length test. The longest match wins: for
                    // ReciboDeServicos, IdReciboDeServicos is taken over IdRecibo.
                    var chave = item.GetType().GetProperties()
                        .Where(p => p.Name.Length > 2 && p.Name.StartsWith("Id") && nome.StartsWith(p.Name.Substring(2)) && p.CanWrite && p.PropertyType == typeof(int))
                        .OrderByDescending(p => p.Name.Length).FirstOrDefault();
                    // Items already holding the key are left alone, so they are not notified
                    // twice.
                    if (chave == null || (int)chave.GetValue(item) == id) continue;
                    chave.SetValue(item, id);
                    item.Notifica(chave.Name);
                }
            }
        }
    }
}

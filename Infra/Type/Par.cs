namespace Infra.Type
{
    /// <summary>Two objects kept together, e.g. an object and the entity that saves it.</summary>
    public class Par
    {
        public Par(object objeto1, object objeto2)
        {
            Objeto1 = objeto1;
            Objeto2 = objeto2;
        }

        public object Objeto1 { get; set; }
        public object Objeto2 { get; set; }
    }
}

/*
 * Maps one row of the ParametroDeSistema table for LINQ to SQL as a name, a string value, a
 * description and a Protegido flag. Id and TimeStamp override the base properties only to attach
 * the key and version mappings, and their storage stays in the base class. The other setters
 * notify through OnPropertyChanged only on an actual change.
 */
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "ParametroDeSistema")]
    public class ParametroDeSistemaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _nome;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _valor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _descricao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _protegido;

        /// <summary>
        /// The database generates this key on insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return base.TimeStamp; }
            set { base.TimeStamp = value; }
        }

        [Column]
        public string Nome
        {
            get => _nome;
            set { if (!string.Equals(_nome, value, System.StringComparison.Ordinal)) { _nome = value; OnPropertyChanged("Nome"); } }
        }

        [Column]
        public string Valor
        {
            get => _valor;
            set { if (!string.Equals(_valor, value, System.StringComparison.Ordinal)) { _valor = value; OnPropertyChanged("Valor"); } }
        }

        [Column]
        public string Descricao
        {
            get => _descricao;
            set { if (!string.Equals(_descricao, value, System.StringComparison.Ordinal)) { _descricao = value; OnPropertyChanged("Descricao"); } }
        }

        /// <summary>
        /// Protegido is stored in an int column, and LINQ to SQL converts it to and from bool.
        /// </summary>
        [Column(DbType = "int")]
        public bool Protegido
        {
            get => _protegido;
            set { if (_protegido != value) { _protegido = value; OnPropertyChanged("Protegido"); } }
        }
    }
}

/*
 * Maps one row of the ApontamentoDeMaoDeObra table for LINQ to SQL, pairing a service order
 * reference and a reference date with a target and two per-unit pay rates. Each property keeps its
 * value in a private backing field and calls the inherited NotifyPropertyChanged only when the
 * incoming value differs from the stored one, so listeners hear about real edits only.
 */
using System.Diagnostics;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "ApontamentoDeMaoDeObra")] public class ApontamentoDeMaoDeObraEntity : Domain.entity.BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from debugger views, so only the mapped properties show up
        /// while debugging.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idOrdemDeServico;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private System.DateTime _dataDeReferencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _meta;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _remuneracaoPorUnidade;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _remuneracaoPorUnidadeAcimaDaMeta;
        /// <summary>
        /// The database assigns Id on insert, and LINQ to SQL writes the generated value back
        /// through this setter after submit.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public override int Id { get { return _id; }
            set { if (_id != value) { _id = value; NotifyPropertyChanged(PropertyNames.Id); } }
        }
        /// <summary>
        /// Version column for optimistic concurrency: LINQ to SQL compares it on update and delete
        /// and refreshes it afterwards. object.Equals on arrays compares references, so a new array
        /// holding equal bytes still raises a notification.
        /// </summary>
        [Column(IsVersion = true)] public override byte[] TimeStamp { get { return _timeStamp; }
            set { if (object.Equals(_timeStamp, value)==false) { _timeStamp = value; NotifyPropertyChanged(PropertyNames.TimeStamp); } }
        }
        [Column] public int IdOrdemDeServico { get { return _idOrdemDeServico; }
            set { if (_idOrdemDeServico != value) { _idOrdemDeServico = value; NotifyPropertyChanged(PropertyNames.IdOrdemDeServico); } }
        }
        [Column] public System.DateTime DataDeReferencia { get { return _dataDeReferencia; }
            set { if (_dataDeReferencia.Equals(value)==false) { _dataDeReferencia = value; NotifyPropertyChanged(PropertyNames.DataDeReferencia); } }
        }
        [Column] public decimal Meta { get { return _meta; }
            // decimal.Equals compares numeric value, so setting 5.00 over 5.0 raises nothing and
            // keeps the old scale.
            set { if (_meta.Equals(value)==false) { _meta = value; NotifyPropertyChanged(PropertyNames.Meta); } }
        }
        [Column] public decimal RemuneracaoPorUnidade { get { return _remuneracaoPorUnidade; }
            set { if (_remuneracaoPorUnidade.Equals(value)==false) { _remuneracaoPorUnidade = value; NotifyPropertyChanged(PropertyNames.RemuneracaoPorUnidade); } }
        }
        [Column] public decimal RemuneracaoPorUnidadeAcimaDaMeta { get { return _remuneracaoPorUnidadeAcimaDaMeta; }
            set { if (_remuneracaoPorUnidadeAcimaDaMeta.Equals(value)==false) { _remuneracaoPorUnidadeAcimaDaMeta = value; NotifyPropertyChanged(PropertyNames.RemuneracaoPorUnidadeAcimaDaMeta); } }
        }
    }
}

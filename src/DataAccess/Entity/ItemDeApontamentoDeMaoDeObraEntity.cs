/*
 * Maps one row of ItemDeApontamentoDeMaoDeObra for LINQ to SQL: one employee's worked hours,
 * production and pay under the record referenced by IdApontamento. Setters notify only on real
 * changes, and BOChanged copies IdApontamento from another object when that object announces a
 * change to it, so items can track that object's key.
 */
using System.Diagnostics;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "ItemDeApontamentoDeMaoDeObra")] public class ItemDeApontamentoDeMaoDeObraEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idApontamento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idFuncionario;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _horasTrabalhadas;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _producao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _remuneracao;
        /// <summary>
        /// Generated by the database on insert and written back by LINQ to SQL after submit.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public override int Id { get { return _id; }
            set { if (_id != value) { _id = value; NotifyPropertyChanged(PropertyNames.Id); } }
        }
        [Column(IsVersion = true)] public override byte[] TimeStamp { get { return _timeStamp; }
            set { if (object.Equals(_timeStamp, value)==false) { _timeStamp = value; NotifyPropertyChanged(PropertyNames.TimeStamp); } }
        }
        [Column] public int IdApontamento { get { return _idApontamento; }
            set { if (_idApontamento != value) { _idApontamento = value; NotifyPropertyChanged(PropertyNames.IdApontamento); } }
        }
        [Column] public int IdFuncionario { get { return _idFuncionario; }
            set { if (_idFuncionario != value) { _idFuncionario = value; NotifyPropertyChanged(PropertyNames.IdFuncionario); } }
        }
        /// <summary>
        /// Hours, production and pay are plain stored decimals; nothing here computes one from the
        /// others.
        /// </summary>
        [Column] public decimal HorasTrabalhadas { get { return _horasTrabalhadas; }
            set { if (_horasTrabalhadas.Equals(value)==false) { _horasTrabalhadas = value; NotifyPropertyChanged(PropertyNames.HorasTrabalhadas); } }
        }
        [Column] public decimal Producao { get { return _producao; }
            set { if (_producao.Equals(value)==false) { _producao = value; NotifyPropertyChanged(PropertyNames.Producao); } }
        }
        [Column] public decimal Remuneracao { get { return _remuneracao; }
            set { if (_remuneracao.Equals(value)==false) { _remuneracao = value; NotifyPropertyChanged(PropertyNames.Remuneracao); } }
        }
        /// <summary>
        /// Subscribable as a PropertyChanged handler. Example: the sender's IdApontamento becomes 7
        /// and it raises "IdApontamento"; this item's IdApontamento becomes 7, and it notifies its
        /// own listeners only if it held a different value.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName != "IdApontamento") return;
            try
            {
                // Reflection on the sender's runtime type: a missing property or a non-int value
                // throws, and the empty catch leaves IdApontamento unchanged.
                IdApontamento = (int)sender.GetType().GetProperty("IdApontamento").GetValue(sender, null);
            }
            catch { }
        }
    }
}

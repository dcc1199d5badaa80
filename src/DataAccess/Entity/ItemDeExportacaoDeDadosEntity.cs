/*
 * Maps one row of ItemDeExportacaoDeDados for LINQ to SQL: a Dados string at a Sequencia position
 * within the export given by IdExportacao. BOChanged keeps IdExportacao in step with a sender that
 * reports a change to its own IdExportacao.
 */
using System.Diagnostics;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "ItemDeExportacaoDeDados")] public class ItemDeExportacaoDeDadosEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idExportacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _sequencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _dados;
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public override int Id { get { return _id; }
            set { if (_id != value) { _id = value; NotifyPropertyChanged(PropertyNames.Id); } }
        }
        [Column(IsVersion = true)] public override byte[] TimeStamp { get { return _timeStamp; }
            set { if (object.Equals(_timeStamp, value)==false) { _timeStamp = value; NotifyPropertyChanged(PropertyNames.TimeStamp); } }
        }
        [Column] public int IdExportacao { get { return _idExportacao; }
            set { if (_idExportacao != value) { _idExportacao = value; NotifyPropertyChanged(PropertyNames.IdExportacao); } }
        }
        [Column] public int Sequencia { get { return _sequencia; }
            set { if (_sequencia != value) { _sequencia = value; NotifyPropertyChanged(PropertyNames.Sequencia); } }
        }
        [Column] public string Dados { get { return _dados; }
            // Ordinal, null-safe comparison; only a different text or a switch between null and
            // non-null notifies.
            set { if (string.Equals(_dados, value)==false) { _dados = value; NotifyPropertyChanged(PropertyNames.Dados); } }
        }
        /// <summary>
        /// Reacts only to the name IdExportacao; any other property change on the sender returns at
        /// once. Example: the sender's IdExportacao is set to 15, so this item's becomes 15.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName != "IdExportacao") return;
            try
            {
                // If the sender lacks the property or holds a non-int value, the exception is
                // caught and IdExportacao keeps its old value.
                IdExportacao = (int)sender.GetType().GetProperty("IdExportacao").GetValue(sender, null);
            }
            catch { }
        }
    }
}

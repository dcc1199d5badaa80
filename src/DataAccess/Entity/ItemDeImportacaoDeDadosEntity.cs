/*
 * Maps one row of ItemDeImportacaoDeDados for LINQ to SQL: a Dados string at a Sequencia position
 * within the import given by IdImportacao. BOChanged keeps IdImportacao in step with a sender that
 * reports a change to its own IdImportacao.
 */
using System.Diagnostics;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "ItemDeImportacaoDeDados")] public class ItemDeImportacaoDeDadosEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idImportacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _sequencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _dados;
        /// <summary>
        /// Database-generated on insert and written back by LINQ to SQL.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public override int Id { get { return _id; }
            set { if (_id != value) { _id = value; NotifyPropertyChanged(PropertyNames.Id); } }
        }
        [Column(IsVersion = true)] public override byte[] TimeStamp { get { return _timeStamp; }
            set { if (object.Equals(_timeStamp, value)==false) { _timeStamp = value; NotifyPropertyChanged(PropertyNames.TimeStamp); } }
        }
        [Column] public int IdImportacao { get { return _idImportacao; }
            set { if (_idImportacao != value) { _idImportacao = value; NotifyPropertyChanged(PropertyNames.IdImportacao); } }
        }
        [Column] public int Sequencia { get { return _sequencia; }
            set { if (_sequencia != value) { _sequencia = value; NotifyPropertyChanged(PropertyNames.Sequencia); } }
        }
        [Column] public string Dados { get { return _dados; }
            set { if (string.Equals(_dados, value)==false) { _dados = value; NotifyPropertyChanged(PropertyNames.Dados); } }
        }
        /// <summary>
        /// Ignores every property name except IdImportacao. Example: the sender's IdImportacao
        /// becomes 3, so this item's becomes 3.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName != "IdImportacao") return;
            try
            {
                // A missing property or a non-int value throws; the catch swallows it and leaves
                // IdImportacao unchanged.
                IdImportacao = (int)sender.GetType().GetProperty("IdImportacao").GetValue(sender, null);
            }
            catch { }
        }
    }
}

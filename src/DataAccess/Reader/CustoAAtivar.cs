/*
 * Declares a reader deriving from BasicReader with no members of its own.
 */
using DataAccess.DBView;
using DataTransfer.DataBase;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
	public class CustoAAtivarReader : BasicReader
	{
	}
}

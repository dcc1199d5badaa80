/*
 * Declares TalhoesReader, a BasicReader subclass with no members of its own.
 */
using DataTransfer.Proxy;
using Domain.entity;

namespace DataAccess.Reader
{
    public class TalhoesReader : BasicReader
    {
        
    }
}

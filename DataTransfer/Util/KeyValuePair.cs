/*
 * An empty KeyValuePair class, distinct from the generic one in System.Collections.Generic.
 */
namespace DataTransfer.Util
{
    public class KeyValuePair
    {
    }
}

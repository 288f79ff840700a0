/*
 * Declares one parameterless Save operation that returns a bool to its caller.
 */
namespace LocalSyviNex.Interfaces
{
    public interface ISave
    {
        bool Save();
    }
}

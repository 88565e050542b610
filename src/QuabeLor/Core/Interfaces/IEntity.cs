/*
 * Contracts for objects carrying a numeric ID, optionally with a name.
 */
namespace QuabeLor.Core.Interfaces
{
    public interface IEntity
    {
        long ID { get; set; }
    }

    public interface INamedEntity
    {
        long ID { get; set; }
        string Name { get; set; }
    }
}

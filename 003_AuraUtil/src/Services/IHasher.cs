/*
 * Maps an integer to a sequence of integers.
 */
namespace Aura.Util.Services;

public interface IHasher
{
    IEnumerable<int> GetCode(int number);
}

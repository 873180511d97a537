/*
 * Returns number random digits 0 to 9 from the cryptographic generator; zero or a negative number
 * gives an empty list.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Aura.Util.Services;

public class Hasher : IHasher
{
    public IEnumerable<int> GetCode(int number)
    {
        var output = new List<int>();
        for (var i = 0; i < number; i++)
        { 
            output.Add(RandomNumberGenerator.GetInt32(0, 10));
        }

        return output;
    }
}

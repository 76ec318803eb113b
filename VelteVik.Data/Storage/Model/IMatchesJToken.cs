/*
 * Lets an object report whether it matches a given Json.NET JToken.
 */
using Newtonsoft.Json.Linq;

namespace VelteVik.Data.Storage.Model
{
    public interface IMatchesJToken
    {
        bool MatchesJToken(JToken jToken);
    }
}

/*
 * Stand-in for the sign-in service of the Kingstar.Core framework, which is not part of this
 * project. It signs no one in: it only holds the token of the operator that the host program sets.
 */
namespace Kingstar.Core
{
    public static class AuthorityService
    {
        public static UserToken UserToken { get; set; }
    }

    /// <summary>
    /// The signed-in operator.
    /// </summary>
    public class UserToken
    {
        public string ID { get; set; }
    }
}

// Stand-in for the licence server's client: it always refuses; nothing is activated and no user is signed in,
// so there is no user token, and every licence, purchase and trial check stays in force.
namespace Common.Web.Licensing
{
    public class LicenseChecker
    {
        private LicenseChecker()
        {
        }

        public static LicenseChecker Instance { get; } = new LicenseChecker();

        public bool IsActivated => false;

        public string GetUserToken() => null;
    }
}

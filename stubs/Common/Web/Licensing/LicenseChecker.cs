// Stand-in for the licence server's client: it always refuses (the copy is not activated), so every
// licence, purchase and trial check stays in force.
namespace Common.Web.Licensing
{
    public class LicenseChecker
    {
        public static LicenseChecker Instance { get; } = new LicenseChecker();

        public bool IsActivated => false;
    }
}

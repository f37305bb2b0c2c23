/*
 * Adds user-data and email-check callbacks to the base web-client callbacks.
 */
namespace Common.Login.Interfaces
{
    public interface ILoginWebClient : IEvderiaWebClient
    {
        void GetUserData(string param);

        void CheckEmail(string param);
    }
}

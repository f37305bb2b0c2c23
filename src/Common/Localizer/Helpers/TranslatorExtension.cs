namespace Common.Localizer.Helpers
{
    public static class TranslatorExtension
    {
        private const string AppName = "Luminar";

        /// <summary>
        /// The texts are written in English, the only language shipped; the application's name is put in place of its token.
        /// </summary>
        public static string Translate(this string text) => text?.Replace("<AppName>", AppName);
    }
}

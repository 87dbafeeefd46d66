namespace MelteRio.Language
{
    public static class LanguageChange
    {
    }
}

/*
 * The languages of the interface. None stands for the current language (Language.CurrentLanguage)
 * wherever a method takes a language; it is no language of its own.
 */
namespace ZenteVex.Localization
{
    public enum ELanguage
    {
        None,
        Russian,
        English
    }
}

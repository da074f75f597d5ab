/*
 * The languages of the older translation stack. No member has the value 0: default(ELanguage)
 * stands for the current language (see Dictionary.GetTranslation).
 */
namespace ZenteVex.I18N
{
    public enum ELanguage
    {
        Russian = 1,
        English = 2
    }
}

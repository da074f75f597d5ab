/*
 * Cell styles for sheet output, numbered from zero: header, clear, then four styles.
 */
namespace ZenteVex.Sheets
{
    public enum EGalnerelCellStyle
    {
        GalnerelStyleHeader = 0,
        GalnerelStyleClear = 1,
        GalnerelStyleOne = 2,
        GalnerelStyleTwo = 3,
        GalnerelStyleThree = 4,
        GalnerelStyleFour = 5,
    }
}
